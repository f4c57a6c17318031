// 启动程序：做 Unity 播放器的那一部分——起服务器替身（或用已在运行的），把网页请求指向它，
// 载入第一个场景，逐帧运行，读入玩家敲的命令。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    public const string FirstScene = "Startup";
    public GameServer.Server Server;
    readonly TextWriter output;

    public Player(TextWriter output) { this.output = output; }

    /// <summary>Uses the server named by MAKERGAME_SERVER, else starts the stand-in on a free port; then loads the first scene.</summary>
    public void Start(string scene = FirstScene)
    {
        // A server is started only when MAKERGAME_SERVER is unset or empty. Setting the variable
        // to its address points every later web request at it. When a server is already named,
        // Server stays null and nothing is stopped on exit.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MAKERGAME_SERVER")))
        {
            // Port 0 lets the server pick a free port; BaseUrl carries the one chosen.
            Server = GameServer.Server.Start(0);
            Environment.SetEnvironmentVariable("MAKERGAME_SERVER", Server.BaseUrl);
        }
        SceneManager.Loader = Scenes.Build;
        SceneManager.LoadScene(scene);
        Wait(0.5f);
    }

    /// <summary>Runs frames for that much game time, and on until the web requests under way are answered.</summary>
    public void Wait(float seconds)
    {
        // A scene queued by LoadScene is built before the first frame, so frames never run on the
        // old scene.
        if (SceneManager.PendingScene != null) SceneManager.LoadPending();
        float end = Time.time + seconds;
        int idle = 0, extra = 20;   // after the time, at most one more second for the answers still coming
        // After the time is up, frames go on only while answers are still coming. idle counts
        // frames in a row with no request busy; three such frames, or 20 extra frames, end the
        // loop.
        while (Time.time < end || (idle < 3 && extra-- > 0))
        {
            // Each frame waits at most 20 seconds of wall-clock time for requests under way. A
            // request that never answers slows the run but cannot hang it.
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (Engine.Busy && DateTime.Now < limit) System.Threading.Thread.Sleep(2);
            Engine.Frame();
            idle = Engine.Busy ? 0 : idle + 1;
        }
    }

    /// <summary>One typed command; false when the player should stop.</summary>
    public bool Execute(string line)
    {
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string rest = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "quit": case "exit": return false;
            case "scene": SceneManager.LoadScene(rest); Wait(0.5f); break;
            case "wait": Wait(rest == "" ? 1f : float.Parse(rest)); break;
            case "click": Click(rest); Wait(0.5f); break;
            case "type":   // the field has the focus while it is typed into
                {
                    // Only the first word is the path here, so a path with spaces can't be typed
                    // into.
                    string[] a = rest.Split(' ', 2); InputField f = GameObject.Find(a[0]).GetComponent<InputField>();
                    f.isFocused = true; f.text = a.Length > 1 ? a[1] : ""; Wait(0.2f); f.isFocused = false; Wait(0.1f); break;
                }
            case "drag":   // drag PATH DX DY: a scroll view's drag moves its content (PATH) by DX, DY
                {
                    string[] a = rest.Split(' '); int n = a.Length;
                    // The last two words are DX and DY and everything before them is the path, so
                    // this path may hold spaces.
                    Transform t = GameObject.Find(string.Join(" ", a.Take(n - 2))).GetComponent<RectTransform>();
                    t.localPosition = t.localPosition + new Vector3(float.Parse(a[n - 2]), float.Parse(a[n - 1]), 0);
                    Wait(0.2f); break;
                }
            case "slide": { string[] a = rest.Split(' ', 2); GameObject.Find(a[0]).GetComponent<Slider>().value = float.Parse(a[1]); Wait(0.2f); break; }
            // Any second word but "off" turns the toggle on.
            case "toggle": { string[] a = rest.Split(' ', 2); GameObject.Find(a[0]).GetComponent<Toggle>().isOn = a.Length < 2 || a[1] != "off"; Wait(0.2f); break; }
            case "choose": { string[] a = rest.Split(' ', 2); GameObject.Find(a[0]).GetComponent<Dropdown>().value = int.Parse(a[1]); Wait(0.2f); break; }
            case "key": Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Wait(0.2f); break;
            case "swipe": Input.SimulateSwipe(float.Parse(rest)); Wait(0.2f); break;
            case "show": Show(rest); break;
            case "scenename": output.WriteLine(SceneManager.GetActiveScene().name); break;
            // The key is looked up upper-cased.
            case "session": output.WriteLine(rest + " = " + PlayerPrefs.GetString(rest.ToUpper(), "(none)")); break;
            default: output.WriteLine("commands: scene NAME | click PATH [Component.Method [ARG]] | type PATH TEXT | drag PATH DX DY | slide PATH N | toggle PATH [on|off] | choose PATH N | key KEY | swipe DX | wait [S] | show [PATH] | session KEY | quit"); break;
        }
        return true;
    }

    /// <summary>Selects the object and runs what its button is wired to, as a scene's OnClick would.</summary>
    public void Click(string args)
    {
        string[] w = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The search starts at the second word, so the path always keeps its first word. The first
        // later word with a dot and no slash is taken as Component.Method.
        int m = Array.FindIndex(w, 1, x => x.Contains('.') && !x.Contains('/'));   // Component.Method: the path before it may hold spaces
        // Example: "click Canvas/Panel Ok Shop.Buy 5" gives path "Canvas/Panel Ok", method
        // "Shop.Buy" and argument "5".
        string[] a = (m < 0 ? new[] { string.Join(" ", w) } : new[] { string.Join(" ", w.Take(m)), w[m], string.Join(" ", w.Skip(m + 1)) })
            .Where(x => x != "").ToArray();
        GameObject go = GameObject.Find(a[0]);
        if (go == null) { output.WriteLine("(" + a[0] + " is not active)"); return; }
        EventSystem.current.SetSelectedGameObject(go);
        Button b = go.GetComponent<Button>();
        // A button that is not interactable runs nothing, not even the named method.
        if (!b.interactable) { output.WriteLine("(button not interactable)"); return; }
        try { b.onClick.Invoke(); }   // as in Unity, a handler's exception is logged and the game goes on
        catch (Exception e) { Debug.LogException(e); }
        if (a.Length < 2) return;
        string[] cm = a[1].Split('.');
        // the script on the clicked object or the nearest one above it (a prefab's own script), else the first in the scene
        MonoBehaviour target = null;
        for (Transform t = go.transform; t != null && target == null; t = t.parent)
            target = t.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == cm[0]);
        target = target ?? Engine.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>())
            .FirstOrDefault(m => m.GetType().Name == cm[0]);
        if (target == null) { output.WriteLine("(no " + cm[0] + " in the scene)"); return; }
        MethodInfo mi = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .First(m => m.Name == cm[1] && m.GetParameters().Length == (a.Length > 2 ? 1 : 0));
        // The argument text is converted to the parameter's type, so only types Convert.ChangeType
        // handles can take one.
        object[] p = a.Length > 2 ? new object[] { Convert.ChangeType(a[2], mi.GetParameters()[0].ParameterType) } : new object[0];
        // Reflection wraps what the method throws, so the inner exception is the one logged.
        try { mi.Invoke(mi.IsStatic ? null : target, p); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>Prints the texts (Text, InputField) under the path, or of the whole scene.</summary>
    public void Show(string path)
    {
        IEnumerable<GameObject> tops = path == "" ? Engine.Roots : new[] { GameObject.Find(path) };
        // GameObject.Find gives null for a path that isn't active.
        if (tops.Contains(null)) { output.WriteLine("(" + path + " is not active)"); return; }
        foreach (GameObject top in tops)
            foreach (Component c in top.GetComponentsInChildren<Component>())
            {
                string v = c is Text t ? t.text : c is InputField f ? f.text : null;
                if (v != null && v != "") output.WriteLine(PathOf(c.transform) + " = " + v);
            }
    }

    public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    public static void Main(string[] args)
    {
        Player player = new Player(Console.Out);
        player.Start(args.Length > 0 ? args[0] : FirstScene);
        Console.WriteLine("[player] scene " + SceneManager.GetActiveScene().name + " — type a command (help for the list)");
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // The line is echoed so a transcript of piped input shows each command.
            Console.WriteLine("> " + line);
            try { if (!player.Execute(line)) break; }
            catch (Exception e) { Console.WriteLine("(" + e.GetType().Name + ": " + e.Message + ")"); }   // a wrong command, not the end of the game
        }
        // Only a server this process started is stopped.
        player.Server?.Stop();
    }
}
