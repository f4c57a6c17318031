// 场景表（载入、版本与图片、用户信息、公司列表、设置）：J2-J10。
// Companys 的 Confirm 是对话框预制体（ConfirmBox，子对象 lab_message），放在 Prefabs 下，由 Company 实例化到 Canvas/ToastBackground。
// Setting 也是别的部分（菜单）要去的场景；这里写它，因为设置页的脚本（Game、GeVersion、DownloadXml）属于 J3、J10。
// Setting 的 DepartmentModel 是 Game 用的（Awake: GetComponent<DepartmentModel>()，重开一局时 Get_Balances）；它没有部门文件，
// Start 时游戏代码照常记一句“报警：部门 对象不存在！”。商店按钮 Button_Pay 上是 Pay（J35）。
public static partial class Scenes
{
    static readonly string[] LinesLoading =
    {
        "Loading = Main Camera:Config,DownPicture",
        "UserInformation = Main Camera:User",
        "Companys = Main Camera:Company(Compname1=Canvas/Background/CompNames/Comp_name1 Compname2=Canvas/Background/CompNames/Comp_name2 "
            + "CompID1=Canvas/Background/CompNames/Comp_ID1 CompID2=Canvas/Background/CompNames/Comp_ID2 "
            + "CompYear1=Canvas/Background/CompNames/Comp_year1 CompYear2=Canvas/Background/CompNames/Comp_year2 "
            + "Delete1=Canvas/Background/CompNames/Button_delete1 Delete2=Canvas/Background/CompNames/Button_delete2 "
            + "ToastBackground=Canvas/ToastBackground Confirm=Prefabs/Confirm); Prefabs/Confirm:ConfirmBox(the=Prefabs/Confirm)",
        "Setting = Main Camera:Game,DepartmentModel,GeVersion,DownloadXml,Menu,Queue; Canvas/Background/Button_Pay:Pay",
    };
}
