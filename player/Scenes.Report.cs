// 报表、课程和小界面的场景。Report 挂在 Canvas 上（SetView_BankJournal 从 "Canvas" 取它）；报表种类由
// Canvas/Report/Text_title 的文字决定；Table 是表体，其第一个子对象 Row3 是行模板（SetTable 从第 2 个子对象起清除）。
// Report 场景是带年度下拉框（Refresh_Log）和手指滑动（NumberTouchInput）的决策记录。
// FullScreen 可在任何 Canvas 上（按屏幕宽高比设 CanvasScaler）。Lesson 与它用的 DepartmentModel 同在 Main Camera（Awake: GetComponent<DepartmentModel>()）。
// Lesson 的新局面板 Canvas/Background/Panel：预设难度的按钮在 Gate123（gate123_obj），自定义难度的表单（Panel1..5 与 Button_Custom）在 PanelR
// （selfdefine_obj）；SelfDefine / ReturnGate 在两者间切换。报表和课程页的 Main Camera 上有 Menu 和它用的 Queue（返回、回大屏）。
using System.Linq;

public static partial class Scenes
{
    static string ReportLine(string scene, string title)
    {
        return scene + " = Main Camera:Menu,Queue; Canvas:FullScreen,Report(Row3=Canvas/Report/Table/Row3 Table=Canvas/Report/Table); Canvas/Report/Text_title=\"" + title + "\"";
    }

    static readonly string[] LinesReport =
    {
        ReportLine("Report", "决策记录") + "; Main Camera:NumberTouchInput; Canvas/Report/Dropdown="
            + string.Join(",", Enumerable.Range(1, 6).Select(y => "\"第" + y + "年\"")) + "; Canvas/Report/Dropdown->Report.Refresh_Log",
        ReportLine("Report_BS", "资产负债表"),
        ReportLine("Report_PL", "损益表"),
        ReportLine("Report_BANK", "资金流水账"),
        ReportLine("Report_DEC", "决策记录"),
        "Lesson = Main Camera:DepartmentModel,Lesson(gate123_obj=Canvas/Background/Panel/Gate123 selfdefine_obj=Canvas/Background/Panel/PanelR),Menu,Queue; Canvas:FullScreen",
    };
}
