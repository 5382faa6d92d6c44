using UnityEngine;

/// <summary>
/// Scroll area on a clipped UIPanel. Scrolling moves the panel and shifts its clip range back by
/// the same amount, so the view stays put on screen while the content moves.
/// </summary>
public class UIDraggablePanelSp : MonoBehaviour
{
    public int m_nOnePageMaxObjNum;     //一页最多显示的对象数
    public bool repositionClipping;     //下一帧回到起始位置

    private UIPanel m_Panel;
    private Vector3 m_vStartPos;

    public UIPanel panel
    {
        get
        {
            if (m_Panel == null)
            {
                m_Panel = GetComponent<UIPanel>();
            }
            return m_Panel;
        }
    }

    void Awake()
    {
        m_vStartPos = transform.localPosition;
    }

    void LateUpdate()
    {
        if (repositionClipping)
        {
            repositionClipping = false;
            ResetPosition(true);
        }
    }

    /// <summary>
    /// Scrolls back to the start (bStart true) or to the end of the content, so the last child
    /// shows at the bottom or right edge (bStart false). Any spring motion is stopped.
    /// </summary>
    public void ResetPosition(bool bStart = true)
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        MoveRelative(m_vStartPos - transform.localPosition);
        if (bStart)
        {
            return;
        }

        // Content bounds from the positions of the children of the panel's children (the grid
        // items), in panel space.
        bool bFound = false;
        float fMaxX = 0f;
        float fMinY = 0f;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform list = transform.GetChild(i);
            for (int j = 0; j < list.childCount; ++j)
            {
                Transform t = list.GetChild(j);
                if (!t.gameObject.activeSelf)
                {
                    continue;
                }
                Vector3 pos = list.localPosition + t.localPosition;
                fMaxX = bFound ? System.Math.Max(fMaxX, pos.x) : pos.x;
                fMinY = bFound ? System.Math.Min(fMinY, pos.y) : pos.y;
                bFound = true;
            }
        }
        if (!bFound)
        {
            return;
        }
        Vector4 clip = panel.clipRange;
        float fRight = clip.x + clip.z / 2;
        float fBottom = clip.y - clip.w / 2;
        MoveRelative(new Vector3(fMaxX > fRight ? fRight - fMaxX : 0f, fMinY < fBottom ? fBottom - fMinY : 0f, 0f));
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector4 clip = panel.clipRange;
        clip.x -= relative.x;
        clip.y -= relative.y;
        panel.clipRange = clip;
    }
}
