using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Grid that lays out its children in cells, sorted by name. Callers name the children
/// GetSortNum(n) + "-..." so the order follows n; "999999999" marks an empty slot and goes last.
/// </summary>
public class UIGridSp : MonoBehaviour
{
    public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start()
    {
        Reposition();
    }

    /// <summary>
    /// Fixed-width number, so that names sort as numbers do.
    /// </summary>
    public static string GetSortNum(int nNum)
    {
        return nNum.ToString("D9");
    }

    /// <summary>
    /// With bHideInactive, inactive children keep no cell.
    /// </summary>
    public void Reposition(bool bHideInactive = true)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!bHideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }

        int x = 0;
        int y = 0;
        foreach (Transform t in list.OrderBy(r => r.name, System.StringComparer.Ordinal))
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == UIGrid.Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    /// <summary>
    /// Repositions at once and returns true, so a caller can chain the panel reset in one condition.
    /// </summary>
    public bool RepositionEndReturnTrue(bool bHideInactive = true)
    {
        Reposition(bHideInactive);
        return true;
    }
}
