// The host's commands: time, pointer, keys, touches, tilt, contacts and showing what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Runner
{
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject go in Host.Objects)
            if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
        return found;
    }

    static Vector3 ScreenPosition(GameObject go)
    {
        Camera cam = Camera.main;
        return cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public void Execute(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject target = w.Length > 1 ? Find(w[1]) : null;
        if (w.Length > 1 && target == null && new[] { "tap", "press", "release", "trigger", "collide", "separate" }.Contains(w[0]))
        {
            Console.WriteLine("no object named " + w[1]);
            return;
        }
        switch (w[0])
        {
            case "wait": Host.Run(Number(w[1])); break;
            case "tap": Press(target, true); Press(target, false); break;
            case "press": Press(target, true); break;
            case "release": Press(target, false); break;
            case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); Host.Step(); break;
            case "down": Input.HostMouseDown(0); Host.Step(); break;
            case "up": Input.HostMouseUp(0); Host.Step(); break;
            case "key":
                Input.HostKeyDown(w[1]);
                Host.Step();
                Input.HostKeyUp(w[1]);
                Host.Step();
                break;
            case "touch": Input.HostFingers((int)Number(w[1])); Host.Step(); break;
            case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); Host.Step(); break;
            case "trigger": Contact("OnTriggerEnter2D", target, w); break;
            case "collide": Contact("OnCollisionEnter2D", target, w); break;
            case "separate": Contact("OnCollisionExit2D", target, w); break;
            case "show": Console.WriteLine(target != null ? Describe(target) : w.Length > 1 ? "no object named " + w[1] : Labels()); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }

    // The pointer goes to the object; a mouse press and a touch begin or end there.
    static void Press(GameObject target, bool down)
    {
        Input.mousePosition = ScreenPosition(target);
        if (down) Input.HostMouseDown(0);
        else Input.HostMouseUp(0);
        Input.HostFingers(down ? 1 : 0);
        Host.Step();
    }

    static void Contact(string message, GameObject a, string[] w)
    {
        GameObject b = Find(w[2]);
        if (b == null) Console.WriteLine("no object named " + w[2]);
        else Collision2D.Report(message, a, b);
    }

    public static string Labels()
    {
        return string.Join("\n", Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<UILabel>() != null && o.GetComponent<UILabel>().enabled)
            .Select(o => o.name + ": " + o.GetComponent<UILabel>().text));
    }

    public static string Describe(GameObject go)
    {
        List<string> lines = new List<string> { go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position };
        foreach (Component c in go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go && !(c is Transform)))
        {
            List<string> fields = new List<string>();
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.Name.Contains("<") && !typeof(Delegate).IsAssignableFrom(f.FieldType)) fields.Add(f.Name + "=" + Value(f.GetValue(c)));
            lines.Add("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ": " + string.Join(", ", fields));
        }
        return string.Join("\n", lines);
    }

    static string Value(object v)
    {
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        if (v is System.Collections.ICollection c && !(v is string)) return "[" + string.Join(" ", c.Cast<object>().Select(Value)) + "]";
        return v == null ? "null" : v.ToString();
    }
}
