// 部门决策场景（Dept_ceo/fn/hr/mr/op/rd）：Main Camera 上挂部门模型（FileName 由检视面板给出）、视图、控制器、Menu 和它用的 Queue
// （DepartmentController._Model/_View/_Menu 都从 "Main Camera" 取）；每个决策面板的滑块和增量文字上挂 ParameterList
// （视图写入步长/单价，控制器读取），滑块上挂 UGUISlider（sd = 这个滑块）；滑块的值变化调用
// DepartmentController.OnSdValueChange(面板序号)。DialogBox 是 OK 后弹出的提示预制体。
using System.Linq;

public static partial class Scenes
{
    static string DeptLine(string scene, string file)
    {
        string vouch = "Canvas/Tab3/right/DecVouch";
        return scene + " = Main Camera:DepartmentModel(FileName=" + file + "),DepartmentView,"
            + "DepartmentController(DialogBox=Prefabs/DialogBox),Menu,Queue"
            + string.Concat(Enumerable.Range(1, 9).Select(n =>
                "; " + vouch + n + "/Slider:ParameterList,UGUISlider(sd=" + vouch + n + "/Slider)"
                + "; " + vouch + n + "/Image_blackboard/Label_value/Text_add:ParameterList"))
            + string.Concat(Enumerable.Range(1, 9).Select(n => "; " + vouch + n + "/Slider->DepartmentController.OnSdValueChange(" + n + ")"));
    }

    static readonly string[] LinesDept =
    {
        DeptLine("Dept_ceo", "dept_gm.xml"),
        DeptLine("Dept_fn", "dept_fn.xml"),
        DeptLine("Dept_hr", "dept_hr.xml"),
        DeptLine("Dept_mr", "dept_mr.xml"),
        DeptLine("Dept_op", "dept_op.xml"),
        DeptLine("Dept_rd", "dept_rd.xml"),
    };
}
