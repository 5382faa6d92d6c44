// Stand-in for the device (screen and touch): runs one input line and returns what to print.
//   click PATH | type PATH TEXT | show | wait N     (PATH: object names from a scene root joined by '/')
using System.Collections.Generic;
using System.Text;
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
                foreach (GameObject go in Engine.s_Objects)
                    if (go.transform.parent == null && go.activeInHierarchy) Show(go, go.name, sb);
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

    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        List<GameObject> level = new List<GameObject>();
        foreach (GameObject go in Engine.s_Objects) if (go.transform.parent == null) level.Add(go);
        return Find(level, names, 0);
    }

    static GameObject Find(List<GameObject> level, string[] names, int i)
    {
        foreach (GameObject go in level)
        {
            if (go.name != names[i] || !go.activeInHierarchy) continue;
            if (i == names.Length - 1) return go;
            List<GameObject> next = new List<GameObject>();
            for (int c = 0; c < go.transform.childCount; c++) next.Add(go.transform.GetChild(c).gameObject);
            GameObject found = Find(next, names, i + 1);
            if (found != null) return found;
        }
        return null;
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
        for (int c = 0; c < go.transform.childCount; c++)
        {
            GameObject child = go.transform.GetChild(c).gameObject;
            if (child.activeSelf) Show(child, path + "/" + child.name, sb);
        }
    }
}
