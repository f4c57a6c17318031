// 部门决策场景（Dept_ceo/fn/hr/mr/op/rd）：Main Camera 上挂部门模型（FileName 由检视面板给出）、视图、控制器、Menu 和它用的 Queue
// （DepartmentController._Model/_View/_Menu 都从 "Main Camera" 取）；每个决策面板的滑块和增量文字上挂 ParameterList
// （视图写入步长/单价，控制器读取），滑块上挂 UGUISlider（sd = 这个滑块）；滑块的值变化调用
// DepartmentController.OnSdValueChange(面板序号)，再调用这个滑块自己的 UGUISlider.OnsdValueChange（Button_ok/Text_sdvalue =
// 滑块值 × steplength × Text_add 的单价）；steplength 是检视面板给的每格步长（同部门政策的 step，未给为 0，代码当 1）。
// Canvas 先放 Tab1-3 三个页（TabSheet 按名字找它们），其标签按钮挂 TabSheet(tabindex 0-2)，位置照 Dept4P 的 TabButtonList/Btn_Tab{n}。DialogBox 是 OK 后弹出的提示预制体。
// 研发部 Research2 面板的 InputField 上挂 Decide（检视面板给 ResourceCode/PutMethod/GetMethod），输入的值交给 Decide.PutData。
using System.Linq;

public static partial class Scenes
{
    static string DeptLine(string scene, string file, params int[] steps)
    {
        string vouch = "Canvas/Tab3/right/DecVouch";
        return scene + " = Main Camera:DepartmentModel(FileName=" + file + "),DepartmentView,"
            + "DepartmentController(DialogBox=Prefabs/DialogBox),Menu,Queue"
            + "; Canvas/Tab1:; Canvas/Tab2:; Canvas/Tab3:"
            + string.Concat(Enumerable.Range(1, 3).Select(n => "; Canvas/TabButtonList/Btn_Tab" + n + ":TabSheet(tabindex=" + (n - 1) + ")"))
            + string.Concat(Enumerable.Range(1, 9).Select(n =>
                "; " + vouch + n + "/Slider:ParameterList,UGUISlider(sd=" + vouch + n + "/Slider|steplength=" + steps.ElementAtOrDefault(n - 1) + ")"
                + "; " + vouch + n + "/Image_blackboard/Label_value/Text_add:ParameterList"))
            + string.Concat(Enumerable.Range(1, 9).Select(n => "; " + vouch + n + "/Slider->DepartmentController.OnSdValueChange(" + n + ")"
                + "; " + vouch + n + "/Slider->UGUISlider.OnsdValueChange"));
    }

    static readonly string[] LinesDept =
    {
        DeptLine("Dept_ceo", "dept_gm.xml"),
        DeptLine("Dept_fn", "dept_fn.xml", 10000, 10000, 10000),
        DeptLine("Dept_hr", "dept_hr.xml", 1000, 1000),
        DeptLine("Dept_mr", "dept_mr.xml", 0, 0, 10000),
        DeptLine("Dept_op", "dept_op.xml"),
        DeptLine("Dept_rd", "dept_rd.xml", 10000, 10000, 10000)
            + "; Canvas/Tab3/right/DecVouch2/InputField:Decide(ResourceCode=Research2|PutMethod=Set_Research2|GetMethod=Get_Research2)"
            + "; Canvas/Tab3/right/DecVouch2/InputField->Decide.PutData",
    };
}
