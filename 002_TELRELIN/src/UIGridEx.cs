/*
 * Lays out the active children on a grid in child order, starting at the local origin and growing
 * right and down; Start runs Reposition once.
 */
using UnityEngine;

/// <summary>
/// Grid that lays out its active children in cells in child order.
/// </summary>
public class UIGridEx : MonoBehaviour
{
    public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            // Only x and y change, so each child keeps its own z.
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == UIGrid.Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);

            // A maxPerLine of zero or less never wraps, so all children stay on one line; with 3,
            // the fourth child goes to x 0, y −cellHeight.
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
