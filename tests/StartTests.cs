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
    public void J1_WithTheServerDownTheTipSaysTheNetworkFailed()
    {
        GameRun.Start("Startup", "http://127.0.0.1:9");
        Assert.False(DB.ServiceConnect);
        Assert.Equal("网络连接失败，请检查网络！", GameRun.Text("Canvas/Background/Text_Tips"));
    }
}
