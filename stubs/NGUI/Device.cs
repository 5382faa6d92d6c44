// Stand-in for the device (screen and touch): runs one input line and returns what to print.
//   click PATH | type PATH TEXT | show | wait N     (PATH: object names from a scene root joined by '/';
//   NAME[n] is the n-th active object of that name among its siblings, as `show` prints where names repeat)
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Device
{
    public static string Execute(string line)
    {
        string[] p = (line ?? "").Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return "";
        int n;
        switch (p[0])
        {
            case "show":
                StringBuilder sb = new StringBuilder();
                Show(Roots(), "", sb);
                return sb.ToString().TrimEnd('\n');
            case "wait":
                if (p.Length < 2 || !int.TryParse(p[1], out n) || n < 0) return "usage: wait N";
                // In real time, so that what the frames wait for (the network) can arrive.
                for (int i = 0; i < n; i++)
                {
                    Engine.Frame();
                    System.Threading.Thread.Sleep((int)(Engine.Step * 1000));
                }
                return "";
            case "click":
            case "type":
                if (p.Length < 2 || p[0] == "type" && p.Length < 3) return "usage: click PATH | type PATH TEXT";
                GameObject target = Find(p[1]);
                if (target == null) return "no active object at " + p[1];
                if (p[0] == "type")
                {
                    UIInput input = target.GetComponent<UIInput>() ?? target.GetComponentInChildren<UIInput>();
                    if (input == null) return "no UIInput at " + p[1];
                    input.text = p[2];
                    return "";
                }
                Collider col = target.GetComponent<Collider>();
                if (col != null && !col.enabled) return "click ignored: the collider at " + p[1] + " is disabled";
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return "";
        }
        return "unknown command: " + p[0] + " (click PATH, type PATH TEXT, show, wait N)";
    }

    static List<GameObject> Roots()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (GameObject go in Engine.m_Objects)
        {
            if (go.transform.parent == null)
            {
                roots.Add(go);
            }
        }
        return roots;
    }

    static List<GameObject> Children(GameObject go)
    {
        List<GameObject> children = new List<GameObject>();
        for (int c = 0; c < go.transform.childCount; c++)
        {
            children.Add(go.transform.GetChild(c).gameObject);
        }
        return children;
    }

    static GameObject Find(string path)
    {
        return Find(Roots(), path.Split('/'), 0);
    }

    // Without [n], the first object of that name under which the rest of the path is found.
    static GameObject Find(List<GameObject> level, string[] names, int i)
    {
        Match indexed = Regex.Match(names[i], @"^(.*)\[(\d+)\]$");
        string name = indexed.Success ? indexed.Groups[1].Value : names[i];
        int nth = indexed.Success ? int.Parse(indexed.Groups[2].Value) : 0;
        int seen = 0;
        foreach (GameObject go in level)
        {
            if (go.name != name || !go.activeInHierarchy)
            {
                continue;
            }
            seen++;
            if (nth > 0 && seen != nth)
            {
                continue;
            }
            if (i == names.Length - 1)
            {
                return go;
            }
            GameObject found = Find(Children(go), names, i + 1);
            if (found != null || nth > 0)
            {
                return found;
            }
        }
        return null;
    }

    // The active objects of a level, each named NAME[n] where its name repeats among them.
    static void Show(List<GameObject> level, string parent, StringBuilder sb)
    {
        List<GameObject> active = level.FindAll(go => go.activeInHierarchy);
        foreach (GameObject go in active)
        {
            string path = parent + go.name;
            List<GameObject> named = active.FindAll(o => o.name == go.name);
            if (named.Count > 1)
            {
                path += "[" + (named.IndexOf(go) + 1) + "]";
            }
            Show(go, path, sb);
        }
    }

    static void Show(GameObject go, string path, StringBuilder sb)
    {
        sb.Append(path);
        UILabel label = go.GetComponent<UILabel>();
        UISprite sprite = go.GetComponent<UISprite>();
        UIInput input = go.GetComponent<UIInput>();
        if (label != null) sb.Append(" label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
        if (sprite != null) sb.Append(" sprite=\"").Append(sprite.spriteName).Append('"');
        if (input != null) sb.Append(" input=\"").Append(input.text.Replace("\n", "\\n")).Append('"');
        sb.Append('\n');
        Show(Children(go), path + "/", sb);
    }
}
