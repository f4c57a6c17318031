/*
 * Checks start-up against the server. A reachable server sets DB.ServiceConnect and hides the tip,
 * and a 1366 × 768 screen makes the GUI scale by height. The config check either keeps the named
 * server or marks the config ERROR, and an unreachable server leaves a network-failure tip. Tests
 * that change the resolution restore it in finally.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void J1_FirstStartReachesTheServerAndHidesTheTip()
    {
        GameRun.Start("Startup");
        Assert.True(DB.ServiceConnect);
        Assert.Null(GameObject.Find("Canvas/Background/Text_Tips"));
    }

    [Fact]
    public void J1_OnAScreenWiderThanTheGameTheGuiScalesByHeight()
    {
        Player p = GameRun.Start("Companys");
        try
        {
            p.Execute("click Canvas/Background/CompNames/Button_Start1 Company.Go_home1");
            p.Execute("key B");                                                  // UGUIOnClick: 1366 x 768, a little wider than 1280 x 720
            p.Wait(0.5f);
            p.Execute("scene Startup");
            // 1366 / 768 ≈ 1.779 is a little wider than 1280 / 720 ≈ 1.778, so the factor follows
            // the height: 768 / 720 ≈ 1.067.
            Assert.Equal(768f / 720f, DB._guiScaleFactor);
            Assert.Equal((768f / 720f).ToString(), GameRun.Session("guiScaleFactor"));
            p.Execute("scene Market");                                           // the market scales the same way
            Assert.Equal((768f / 720f).ToString(), GameRun.Session("guiScaleFactor"));
        }
        finally { Screen.SetResolution(1920, 1080, false); }
    }

    [Fact]
    public void J1_TheConfigCheckKeepsTheServerItNames_OrMarksTheConfigDown()
    {
        Player p = GameRun.Start("Startup");
        string server = System.Environment.GetEnvironmentVariable("MAKERGAME_SERVER");
        WebPage.InitHttpServer();
        p.Wait(1);
        Assert.Equal(server + "/Api", webconfig.Get_ServerUrl());
        // Restarting against an address with no server makes the config check fail, and its result
        // is stored in the session under the config's address.
        p = GameRun.Start("Startup", "http://127.0.0.1:9");
        WebPage.InitHttpServer();
        p.Wait(1);
        Assert.Equal("ERROR", GameRun.Session("http://www.config-primary.example/httpserver.json"));
    }

    [Fact]
    public void J1_WithTheServerDownTheTipSaysTheNetworkFailed()
    {
        GameRun.Start("Startup", "http://127.0.0.1:9");
        Assert.False(DB.ServiceConnect);
        Assert.Equal("网络连接失败，请检查网络！", GameRun.Text("Canvas/Background/Text_Tips"));
    }
}
