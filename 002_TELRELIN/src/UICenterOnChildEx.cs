using UnityEngine;

/// <summary>
/// Put on a grid inside a clipped UIPanel: Recenter scrolls the panel so the active child nearest
/// to the centre of the clip area sits exactly in its centre.
/// </summary>
public class UICenterOnChildEx : MonoBehaviour
{
    public void Recenter()
    {
        UIPanel panel = null;
        for (Transform t = transform.parent; t != null && panel == null; t = t.parent)
        {
            panel = t.GetComponent<UIPanel>();
        }
        if (panel == null)
        {
            return;
        }

        Vector4 clip = panel.clipRange;
        bool bFound = false;
        Vector3 offset = Vector3.zero;
        float fMinDist = 0f;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            // The child's position in panel space.
            Vector3 pos = Vector3.zero;
            for (Transform t = child; t != panel.transform; t = t.parent)
            {
                pos += t.localPosition;
            }
            float dx = pos.x - clip.x;
            float dy = pos.y - clip.y;
            if (!bFound || dx * dx + dy * dy < fMinDist)
            {
                fMinDist = dx * dx + dy * dy;
                offset = new Vector3(dx, dy, 0f);
                bFound = true;
            }
        }
        if (!bFound)
        {
            return;
        }

        SpringPanel sp = panel.GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        panel.transform.localPosition -= offset;
        clip.x += offset.x;
        clip.y += offset.y;
        panel.clipRange = clip;
    }
}
