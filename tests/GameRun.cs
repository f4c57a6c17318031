// 测试的起点：与玩家一样，经由 player 起服务器替身、载入场景、逐帧运行。
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    /// <summary>
    /// Tests share this server and the game's statics, which is why the assembly turns off parallel
    /// runs.
    /// </summary>
    static GameServer.Server server;
    public static StringWriter Output = new StringWriter();

    /// <summary>A fresh player (new data folder, empty scene) against the server stand-in, at the scene asked.</summary>
    public static Player Start(string scene, string serverUrl = null)
    {
        // One server serves the whole run. Port 0 lets the system pick a free port.
        if (server == null) server = GameServer.Server.Start(0);
        Environment.SetEnvironmentVariable("MAKERGAME_SERVER", serverUrl ?? server.BaseUrl);
        // A new folder on each start gives each player empty local data.
        Application.Root = Path.Combine(Path.GetTempPath(), "makergame-tests", Guid.NewGuid().ToString("N"));
        Engine.ClearScene();
        DB.BQuit = false;   // a static of the game: a fresh start has it false
        Output = new StringWriter();
        Player p = new Player(Output);
        p.Start(scene);
        return p;
    }

    public static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
    public static string Session(string key) { return DB.Get_SessionDefault(key, "(none)"); }
}
