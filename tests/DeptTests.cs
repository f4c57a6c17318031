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
        var sw = new StringWriter();
        var old = Console.Out;
        Console.SetOut(sw);
        try
        {
            Player p = Open("FN", "Dept_fn");
            p.Execute("show");
            p.Execute("click Canvas/Tab3/left/Decision1/Image_designframe/button_decision DepartmentController.RefClick Loan1");
            p.Execute("slide " + Vouch + "1/Slider 50 DepartmentController.OnSdValueChange 1");
            p.Execute("show Canvas/Tab3/right/DecVouch1");
            p.Execute("click " + Vouch + "1/Button_ok DepartmentController.SetLoan1");
            p.Wait(2);
            p.Execute("show Canvas/Tab3/right/DecVouch1");
        }
        finally { Console.SetOut(old); File.WriteAllText("/tmp/x/dept.log", sw + "\n----\n" + Game.Output); }
    }
}
