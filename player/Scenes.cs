// 场景表：场景文件不在这里；每个场景一行，写明该场景运行的游戏脚本挂在哪个对象上
// （取自代码里的 Find 路径和 GetComponent 调用）。格式："场景 = 对象路径:脚本,脚本; 对象路径:脚本"（"对象路径:" 只放这个对象）；
// 各部分的场景写在 Scenes.*.cs 里名为 Lines* 的字符串数组中。
// 场景在检视器里给脚本字段的值写在脚本名后的括号里："脚本(字段=对象路径|字段=值)"（也可用空格分隔）：GameObject 字段取该路径的对象，
// 组件字段取该对象上的组件，其他字段（string、int、bool，以及 enabled）取字面值。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] LinesStart =
    {
        "Startup = Main Camera:FirstStart",
    };

    static Dictionary<string, string> s_Map;
    public static Dictionary<string, string> Map
    {
        get
        {
            if (s_Map == null)
                s_Map = typeof(Scenes).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                    .Where(f => f.Name.StartsWith("Lines")).SelectMany(f => (string[])f.GetValue(null))
                    .Select(l => l.Split('=', 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            return s_Map;
        }
    }

    /// <summary>Builds the scene's objects and attaches its scripts (Awake runs at once, Start before the first Update).</summary>
    public static void Build(string scene)
    {
        if (!Map.TryGetValue(scene, out string line)) return;
        Engine.DeferAwake = true;
        try
        {
            string[] parts = line.Split(';', StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts.Where(p => !p.Contains("=\"") && !p.Contains("->")))
            {
                string[] pc = part.Split(':');
                GameObject go = GameObject.Find(pc[0].Trim());
                foreach (string item in pc[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] nf = item.Split('(', 2);
                    string name = nf[0].Trim();
                    Component c = go.AddComponent(typeof(DB).Assembly.GetType(name) ?? throw new ArgumentException("no script " + name));
                    if (nf.Length > 1)
                        foreach (string f in nf[1].TrimEnd(')', ' ').Split(new[] { '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                            SetField(c, f.Split('=', 2)[0].Trim(), f.Split('=', 2)[1].Trim());
                }
            }
            foreach (string part in parts.Where(p => p.Contains("=\"") && !p.Contains("->"))) SceneText(part);
            foreach (string part in parts.Where(p => p.Contains("->"))) SceneEvent(part);
        }
        finally { Engine.DeferAwake = false; }
        Engine.AwakeAll();
    }

    // What else the scene holds, in the same line (parts separated by ';', set before Awake):
    //   PATH="TEXT"          the Text there reads TEXT; PATH="A","B",... gives the Dropdown there its options
    //   PATH->Script.Method  the event of the control there (Dropdown/Toggle/Slider/InputField, else Button) calls the method
    //                        of the script on that object (else of the first such script in the scene); a method that takes
    //                        the event's text, where no control is there yet, is the InputField's
    //                        (with the event's value; Script.Method(ARG) with the argument the inspector fixes)

    static string[] Quoted(string s) { return s.Split('"').Where((x, i) => i % 2 == 1).ToArray(); }

    static void SceneText(string part)
    {
        int eq = part.IndexOf('=');
        GameObject go = GameObject.Find(part.Substring(0, eq).Trim());
        string[] q = Quoted(part.Substring(eq + 1));
        if (q.Length == 1) go.GetComponent<UnityEngine.UI.Text>().text = q[0];
        else go.GetComponent<UnityEngine.UI.Dropdown>().options = q.Select(t => new UnityEngine.UI.Dropdown.OptionData(t)).ToList();
    }

    static void SceneEvent(string part)
    {
        int at = part.IndexOf("->");
        GameObject go = GameObject.Find(part.Substring(0, at).Trim());
        string[] sm = part.Substring(at + 2).Trim().TrimEnd(')').Split('.', '(');   // Script.Method(ARG): the argument the inspector fixes
        MonoBehaviour m = go.GetComponents<MonoBehaviour>().Concat(Engine.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()))
            .FirstOrDefault(x => x.GetType().Name == sm[0])
            ?? throw new ArgumentException("no script " + sm[0] + " in the scene");
        MethodInfo mi = m.GetType().GetMethod(sm[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new ArgumentException("no method " + sm[0] + "." + sm[1]);
        Action<object> call = v =>
        {
            object[] args = mi.GetParameters().Length == 0 ? new object[0] : new[] { Convert.ChangeType(sm.Length > 2 ? sm[2] : v, mi.GetParameters()[0].ParameterType) };
            try { mi.Invoke(m, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        };
        Component c = go.GetComponents<Component>().FirstOrDefault(x => x is UnityEngine.UI.Dropdown || x is UnityEngine.UI.Toggle
            || x is UnityEngine.UI.Slider || x is UnityEngine.UI.InputField)
            ?? (sm.Length == 2 && mi.GetParameters().FirstOrDefault()?.ParameterType == typeof(string) ? go.GetComponent<UnityEngine.UI.InputField>() : null);
        if (c is UnityEngine.UI.Dropdown d) d.onValueChanged.AddListener(v => call(v));
        else if (c is UnityEngine.UI.Toggle t) t.onValueChanged.AddListener(v => call(v));
        else if (c is UnityEngine.UI.Slider s) s.onValueChanged.AddListener(v => call(v));
        else if (c is UnityEngine.UI.InputField i) i.onValueChanged.AddListener(v => call(v));
        else go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => call(null));
    }

    /// <summary>A field (or property) of a script as the scene's inspector sets it.</summary>
    static void SetField(Component c, string field, string value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo fi = c.GetType().GetField(field, all);
        PropertyInfo pi = fi == null ? c.GetType().GetProperty(field, all) : null;
        Type t = fi != null ? fi.FieldType : pi != null ? pi.PropertyType : throw new ArgumentException("no field " + field + " in " + c.GetType().Name);
        object v = t == typeof(GameObject) ? GameObject.Find(value)
            : typeof(Component).IsAssignableFrom(t) ? GameObject.Find(value).GetComponent(t)
            : Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
        if (fi != null) fi.SetValue(c, v); else pi.SetValue(c, v);
    }
}
