// 大屏、任务（设置页 Setting 写在 Scenes.Loading.cs）：HomeModel / HomeView / HomeController 互相 GetComponent，Home、HomeView、Menu、udp 取同一对象上的 Queue，
// 所以都挂在 Main Camera 上。HomeView 的文本框由检视面板给出（路径取 Islands / Province 顶栏的同名路径）；
// 队列消息（任务提示、udp）由 Queue 显示在底部消息栏 Canvas/Message/BottomMessage/Text，Home.MessageClick 从那里读“任务”；
// Home 的 HomeMessageList（菜单检查的提醒）和 HomeView.MessageText 显示在 Menu 写消息的 Canvas/Message/Text。
// UGUIOnClick（首页的场景按钮，不经菜单的检查；A、B 键设分辨率）也在 Main Camera；它的地图对话框 Dialog 在地图 Image_map 与
// 可点区 china_clickarea 之间前后移动。china_clickarea 上原有的 UGUIImagePlus 要一个 PolygonCollider2D 的多边形，场景行给不出，没有放。
public static partial class Scenes
{
    static readonly string[] LinesHome =
    {
        "Home = Main Camera:HomeModel,"
            + "HomeView(UserinformationText=Canvas/Top/Userinformation/Text UserTeamText=Canvas/Top/Userinformation/Text_TeamUser"
            + " UserPositionText=Canvas/Top/Userinformation/Text_Position MoneyText=Canvas/Top/Resource/Button_money/Text_money"
            + " GoodwillText=Canvas/Top/Resource/Button_goodwill/Text PowerText=Canvas/Top/Resource/Button_power/Text"
            + " TaskText=Canvas/RedTips/Image_RedTip1/Text NoteText=Canvas/RedTips/Image_RedTip2/Text MessageText=Canvas/Message/Text"
            + " YearText=Canvas/Top/Text_Year GuidImg=Canvas/GuidImg),"
            + "HomeController,Home(Messagebox=Canvas/Message/Text),Queue(Messagebox=Canvas/Message/BottomMessage/Text),Menu,udp,UGUIOnClick"
            + "; Canvas/Image_map:; Canvas/china_clickarea:; Canvas/Dialog:",
        "Task = Main Camera:TaskModel,Menu,Queue",
    };
}
