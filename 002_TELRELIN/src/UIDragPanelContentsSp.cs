using UnityEngine;

/// <summary>
/// Put on the items of a scroll list: dragging an item scrolls the UIDraggablePanelSp above it.
/// </summary>
public class UIDragPanelContentsSp : MonoBehaviour
{
    private UIDraggablePanelSp m_DraggablePanel;

    void Start()
    {
        for (Transform t = transform.parent; t != null && m_DraggablePanel == null; t = t.parent)
        {
            m_DraggablePanel = t.GetComponent<UIDraggablePanelSp>();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (m_DraggablePanel != null)
        {
            m_DraggablePanel.MoveRelative(new Vector3(delta.x, delta.y, 0f));
        }
    }
}
