// The start: builds the scene, then runs one frame for each line typed on standard input.
//   E W LeftShift Mouse0 ...   keys held in that frame (KeyCode names); Mouse_ScrollWheel=0.1, Mouse_X=5 for axes
//   look NAME | look X Y Z     the camera turns to face that object or point, then a frame runs
//   wait N                     N frames with nothing held
//   click NAME MEMBER [ARG]    a UI button or editor field: calls a public method or sets a public field
//   show NAME                  prints that object
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Empty key list for look and wait frames; each frame moves the previous keys into Input.last,
    /// so a key held on the line before reads as released.
    /// </summary>
    static readonly KeyCode[] none = { };

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A bad line, such as an unknown key name or a missing object, prints "? " with the
            // message and the loop goes on; InnerException unwraps errors thrown by methods called
            // through reflection.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
        }
    }

    /// <summary>
    /// The objects include inactive ones but not prefabs, which Resources.Add removes from the
    /// scene.
    /// </summary>
    public static IEnumerable<GameObject> Named(string name) => Engine.objects.Where(g => g.name == name).ToList();

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "look":
                Vector3 to = w.Length > 2 ? new Vector3(F(w[1]), F(w[2]), F(w[3])) : Named(w[1]).First().transform.position;
                Transform cam = Scene.Camera.transform;
                Vector3 d = to - cam.position;
                // Pitch is minus the elevation, since a positive X turn tips the view down; yaw
                // runs from +Z toward +X. d = (1, 0, 1) gives yaw 45 and pitch 0; d = (0, 1, 1)
                // gives pitch -45, looking up.
                cam.rotation = Quaternion.Euler(-Deg(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Deg(Math.Atan2(d.x, d.z)), 0);
                Engine.Frame(none);
                break;
            case "wait":
                for (int i = 0; i < int.Parse(w[1]); i++) Engine.Frame(none);
                break;
            case "click":
                Click(Named(w[1]).First(), w[2], w.Length > 3 ? w[3] : null);
                break;
            case "show":
                foreach (var g in Named(w[1])) Show(g);
                if (!Named(w[1]).Any()) Console.WriteLine($"{w[1]}: none");
                break;
            default:
                // Words without "=" are KeyCode names, matched case-sensitively; the rest are axes
                // with "_" read as a space, so Mouse_ScrollWheel=0.1 sets "Mouse ScrollWheel". An
                // empty line also lands here and runs one frame with nothing held.
                Engine.Frame(w.Where(k => !k.Contains('=')).Select(Enum.Parse<KeyCode>).ToList(),
                    w.Where(k => k.Contains('=')).Select(k => k.Split('=')).ToDictionary(a => a[0].Replace('_', ' '), a => F(a[1])));
                break;
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static float Deg(double radians) => (float)(radians * 180 / Math.PI);

    /// <summary>
    /// Components are tried in order, Transform first; on each, a public method beats a public
    /// field, and every parameter gets the same arg parsed to its own type.
    /// </summary>
    static void Click(GameObject g, string member, string arg)
    {
        foreach (var c in g.GetComponents<Component>())
        {
            var m = c.GetType().GetMethod(member);
            if (m != null)
            {
                m.Invoke(c, m.GetParameters().Select(p => Parse(arg, p.ParameterType)).ToArray());
                return;
            }
            var f = c.GetType().GetField(member);
            if (f != null)
            {
                f.SetValue(c, Parse(arg, f.FieldType));
                return;
            }
        }
        Console.WriteLine($"? {g.name} has no {member}");
    }

    static object Parse(string s, Type t)
    {
        // Vector3 and Color values are comma-separated with no spaces, because the line is split
        // on spaces: "0,1,0" or "1,0,0,1".
        float[] n = t == typeof(Vector3) || t == typeof(Color) ? s.Split(',').Select(F).ToArray() : null;
        if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
        if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
        if (t == typeof(GameObject)) return Named(s).First();
        if (t == typeof(Transform)) return Named(s).First().transform;
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    static void Show(GameObject g)
    {
        var t = g.transform;
        var children = Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name);
        Console.WriteLine($"{g.name}: active {g.activeSelf}, tag {g.tag}, parent {Text(t.parent)}, position {t.position}, rotation {t.eulerAngles}, children [{string.Join(", ", children)}]");
        // Skip(1) leaves out the Transform, which is always the first component.
        foreach (var c in g.GetComponents<Component>().Skip(1))
            Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields().Select(f => $"{f.Name}={Text(f.GetValue(c))}")));
    }

    /// <summary>
    /// Destroyed objects compare equal to null and print "null"; strings are matched before
    /// IEnumerable so they are not split into characters.
    /// </summary>
    static string Text(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o.name,
        string s => s,
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
        _ => v.ToString()
    };
}
