// 市场部分的场景（J29-J31）：ProvinceFast / Province（营销大赛，4P 决策面板 Canvas/DecOption 上的 Dept4P 在 Main Camera），
// Market（市场订单：Marketing，钱袋预制 Goldbag 上的 Sales）。Anchorlist 下 10 个摊位、预制（Goldbag、DialogBox）与音效对象 Sound 由场景提供。
// Dept_4P（Menu.Menu_Sales4P 载入）：同样的 4P 面板，没有摊位和大赛：Dept4P 的处理读面板父对象 Canvas 上的 Province（暂停它），
// 这个 Province 不运行（enabled=false），只由 4P 按钮（Province.ShowDec）打开面板；Panels 下的 Design_option1..9 各带 UGUIPanels（点哪个哪个到最前）。
using System.Linq;

public static partial class Scenes
{
    /// <summary>
    /// Each of the ten Anchor entries has nothing after its colon, so Build only looks up the
    /// object and attaches no script. The slots are listed so the Province lines and the Market
    /// line name the same ten stall objects. Build finds this constant only through concatenation,
    /// not by its name.
    /// </summary>
    const string Anchors = "Canvas/Image/Anchorlist/Anchor1:; Canvas/Image/Anchorlist/Anchor2:; Canvas/Image/Anchorlist/Anchor3:; Canvas/Image/Anchorlist/Anchor4:; Canvas/Image/Anchorlist/Anchor5:; Canvas/Image/Anchorlist/Anchor6:; Canvas/Image/Anchorlist/Anchor7:; Canvas/Image/Anchorlist/Anchor8:; Canvas/Image/Anchorlist/Anchor9:; Canvas/Image/Anchorlist/Anchor10:";
    // 4P 面板：各决策按钮（左）与决策单的确定按钮（右）带 ParameterList，左边按钮的 para1 是决策编码
    const string Dec4P = "Canvas/DecOption/Tab1/left/Decision1:ParameterList(para1=cutprice); Canvas/DecOption/Tab1/right/DecVouch1/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab2/left/Decision1:ParameterList(para1=EShop); Canvas/DecOption/Tab2/right/DecVouch1/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab2/left/Decision2:ParameterList(para1=Taobao); Canvas/DecOption/Tab2/right/DecVouch2/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab2/left/Decision3:ParameterList(para1=Agent); Canvas/DecOption/Tab2/right/DecVouch3/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision1:ParameterList(para1=DM); Canvas/DecOption/Tab3/right/DecVouch1/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision2:ParameterList(para1=NewsPaper); Canvas/DecOption/Tab3/right/DecVouch2/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision3:ParameterList(para1=TV); Canvas/DecOption/Tab3/right/DecVouch3/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision4:ParameterList(para1=BUS); Canvas/DecOption/Tab3/right/DecVouch4/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision5:ParameterList(para1=Baidu); Canvas/DecOption/Tab3/right/DecVouch5/Button_ok:ParameterList"
        + "; Canvas/DecOption/Tab3/left/Decision6:ParameterList(para1=Youku); Canvas/DecOption/Tab3/right/DecVouch6/Button_ok:ParameterList";
    // Canvas 上 Province 之后的脚本，和 Main Camera 上的 Dept4P（大赛的 Province 另有自己的 DepartmentModel：价格全为 0 时它刷新余额）
    const string Rest4P = "Tips(Tipsbox=Canvas/Tips|_messagename=TipsMessage),Queue,Menu; Main Camera:Dept4P(Dec4P=Canvas/DecOption|DialogBox=DialogBox|tabcount=3)";
    /// <summary>
    /// ProvinceFast and Province share this line. Rest4P starts with "Tips(...),Queue,Menu", so it
    /// continues the Canvas script list after DepartmentModel before switching to Main Camera. The
    /// Province fields are split on '|'. Each of the five mp3_ fields gets the Sound object's
    /// component of that field's type. The Goldbag prefab gets its own Province with enabled=false,
    /// which SetField sets through the property, and a Bid.
    /// </summary>
    const string ProvinceLine = Anchors + "; " + Dec4P + "; Canvas:Province(Obj_Dec4P=Canvas/DecOption|playerprefab=Goldbag|ViewBidsObj=Canvas/Image_ViewBids|Obj_rankinglist=Canvas/Text_rankinglist|Text_Goodwill=Canvas/Top/Resource/Button_goodwill/Text|mp3_success=Sound|mp3_fail=Sound|mp3_abandon=Sound|mp3_victory=Sound|mp3_lost=Sound),DepartmentModel," + Rest4P + "; Canvas/Image_ViewBids:ParameterList; Goldbag:Province(enabled=false),Bid";

    /// <summary>
    /// Map finds this array by reflection, because its name starts with "Lines", and keys each
    /// entry by the text before the first '='. A scene name repeated in any Lines array makes
    /// ToDictionary throw. Dept_4P reuses Dec4P and Rest4P but puts a disabled Province on Canvas.
    /// Market has the stalls but no 4P panel. None of these parts holds =" or -&gt;, so Build
    /// treats every part as object:scripts.
    /// </summary>
    static readonly string[] LinesMarket =
    {
        "ProvinceFast = " + ProvinceLine,
        "Province = " + ProvinceLine,
        "Dept_4P = " + Dec4P + "; Canvas:Province(Obj_Dec4P=Canvas/DecOption|enabled=false)," + Rest4P
            + string.Concat(Enumerable.Range(1, 9).Select(n => "; Canvas/DecOption/Panels/Design_option" + n + ":UGUIPanels")),
        "Market = " + Anchors + "; Main Camera:DepartmentModel; Canvas:Marketing(playerprefab=Goldbag|ViewBids=Canvas/Image_ViewBids|Label_power=Canvas/Top/Resource/Button_power/Text|Label_goodwill=Canvas/Top/Resource/Button_goodwill/Text|Label_money=Canvas/Top/Resource/Button_money/Text_money|Label_queue=Canvas/Label_queue|Label_maxmake=Canvas/Label_maxmake|Label_maxsale=Canvas/Label_maxsale|Label_Position=Canvas/Top/Userinformation/Text_Position|progressbar_step=Canvas/Image_process/Image_step|progressbar_sum=Canvas/Image_process/Text_Sum|Messagebox=Canvas/Message/Text|Team_User=Canvas/Top/Userinformation/Text_TeamUser),Queue,Menu; Canvas/Image_ViewBids:Sales; Goldbag:Sales(gameobject=Goldbag)"
    };
}
