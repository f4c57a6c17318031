// 场景表：场景文件不在这里；每个场景一行，写明该场景运行的游戏脚本挂在哪个对象上
// （取自代码里的 Find 路径和 GetComponent 调用）。格式："场景 = 对象路径:脚本,脚本; 对象路径:脚本"；
// 检视面板里给的字段值写作 "脚本(字段=值 字段=值)"（GameObject 或组件字段的值是对象路径）。
// 各部分的场景写在 Scenes.*.cs 里名为 Lines* 的字符串数组中。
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
            foreach (string part in line.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pc = part.Split(':');
                GameObject go = GameObject.Find(pc[0].Trim());
                foreach (string entry in pc[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    // "Script(Field=value Field2=value)": the values the scene's inspector gives (a GameObject field takes an object path)
                    string[] np = entry.Split('(', 2);
                    string name = np[0].Trim();
                    Component c = go.AddComponent(typeof(DB).Assembly.GetType(name) ?? throw new ArgumentException("no script " + name));
                    if (np.Length > 1)
                        foreach (string a in np[1].TrimEnd(')', ' ').Split(' ', StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] kv = a.Split('=', 2);
                            FieldInfo f = c.GetType().GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                ?? throw new ArgumentException("no field " + name + "." + kv[0]);
                            f.SetValue(c, f.FieldType == typeof(GameObject) ? GameObject.Find(kv[1])
                                : typeof(Component).IsAssignableFrom(f.FieldType) ? GameObject.Find(kv[1]).GetComponent(f.FieldType)
                                : Convert.ChangeType(kv[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                        }
                }
            }
        }
        finally { Engine.DeferAwake = false; }
        Engine.AwakeAll();
    }
}
