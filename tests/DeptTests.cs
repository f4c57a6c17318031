// 部门决策（J19-J28）：经由 player 打开部门场景、选决策、拖滑块、按 OK，读游戏自己显示的文字和会话值。
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DeptTests
{
    const string Vouch = "Canvas/Tab3/right/DecVouch";

    /// <summary>A game in year 1 whose department policy is loaded (as scene Loading's Config does), then the department scene.</summary>
    static Player Open(string dept, string scene, string year = "1")
    {
        Player p = Game.Start("Startup");
        DB.Set_Session("gameuid", Guid.NewGuid().ToString());
        DB.Set_Session("GateYear", year);
        Config.LoadDeptPolicy(dept);
        p.Wait(0.5f);
        p.Execute("scene " + scene);
        p.Wait(1f);
        return p;
    }

    [Fact]
    public void Debug()
    {
        if (!File.Exists("/tmp/x/cmds.txt")) return;
        var sw = new StringWriter();
        var old = Console.Out;
        Console.SetOut(sw);
        try
        {
            string[] lines = File.ReadAllLines("/tmp/x/cmds.txt");
            string[] h = lines[0].Split(' ');
            Player p = Open(h[0], h[1], h[2]);
            foreach (string l in lines) if (l != lines[0]) { Game.Output.WriteLine("> " + l); p.Execute(l.Replace("V/", Vouch)); }
        }
        finally { Console.SetOut(old); File.WriteAllText("/tmp/x/dept.log", sw + "\n----\n" + Game.Output); }
    }
}
