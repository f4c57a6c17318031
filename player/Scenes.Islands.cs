// 岛屿与通知的场景（J16-J18）：Islands（岛屿地图：Islands 在 Canvas，岛屿按钮 Button_1..26 上挂 ParameterList，
// 点按钮走 Menu.Menu_Question），Gamer（对手公司），Question（答题：DepartmentModel 在 Main Camera，
// 题目按钮在检视面板里接到 Get_NewQuestion / Set_Answer1Value / Set_Answer2Value），Note（通知列表：Note 的列表项预制
// NoteRow = Button(ButtonEvents) / Button/Text_Title(ParameterList) / Button/Icon_Open），NoteList（第二种通知列表
// ListItemView，用同样的预制；它读的会话 Note 由 Main Camera 上 DepartmentModel.Get_Note 写入，刷新按钮在检视面板里接到它）。
using System.Linq;

public static partial class Scenes
{
    const string NoteRow = "NoteRow/Button:ButtonEvents,ParameterList; NoteRow/Button/Text_Title:ParameterList; NoteRow/Button/Icon_Open:";

    static readonly string[] LinesIslands =
    {
        "Islands = Main Camera:Menu; Canvas:Islands(Team_User=Canvas/Top/Userinformation/Text_TeamUser)"
            + string.Concat(Enumerable.Range(1, 26).Select(n => "; Canvas/Scroll View/Viewport/Content/Islands/Button_" + n + ":ParameterList")),
        "Gamer = Main Camera:Menu; Canvas:Gamer",
        "Question = Main Camera:DepartmentModel,Menu",
        "Note = Main Camera:Menu; " + NoteRow + "; Canvas:Note(playerprefab=NoteRow)",
        "NoteList = Main Camera:DepartmentModel,Menu; " + NoteRow + "; Canvas/Background/Scroll View/Viewport/Content:; Canvas/Background/NoteDetail:ParameterList; "
            + "Canvas:ListItemView(playerprefab=NoteRow listframeobj=Viewport/Content)",
    };
}
