// Stand-in for NGUI's widgets, panels, grid, input and event components, with the members the game's maker added.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }
    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public Color effectColor = Color.black;
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    // Printed size in line heights: a wide (non-ASCII) character counts 1, any other 0.5.
    public Vector2 relativeSize
    {
        get
        {
            // NGUI measures the label's processed, wrapped text with its font's glyphs. This stub
            // only counts characters on each '\n' line, so its sizes are rough estimates.
            string[] lines = mText.Split('\n');
            float w = 0;
            foreach (string l in lines)
            {
                float x = 0;
                foreach (char c in l) x += c < 128 ? 0.5f : 1f;
                w = Math.Max(w, x);
            }
            return new Vector2(w, lines.Length);
        }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
    /// <summary>
    /// This is always zero here, while NGUI returns the sprite's border from its atlas data.
    /// </summary>
    public Vector4 border { get { return new Vector4(0, 0, 0, 0); } }

    // The maker's additions: the icon's sprite (always found here); the sprite's size (its scale, as in NGUI 2).
    public bool SetIconEx(string sprite, string atlas, string path)
    {
        spriteName = sprite;
        // The atlas placeholder <path>/<atlas>/<atlas>, when there is one, gives the art's size: NGUI 2's MakePixelPerfect scale.
        GameObject a = Resources.Load(path.TrimEnd('/') + "/" + atlas + "/" + atlas, typeof(GameObject)) as GameObject;
        UIAtlas ua = a == null ? null : a.GetComponent<UIAtlas>();
        if (ua != null && ua.width > 0) transform.localScale = new Vector3(ua.width, ua.height, 1);
        return true;
    }
    public bool SetIconEx(string sprite, string atlas, Enum type, string path) { return SetIconEx(sprite, atlas, path); }
    public void SetIcon(string sprite) { spriteName = sprite; }
    public Rect GetSpriteScale
    {
        get
        {
            Vector3 s = transform.localScale;
            return new Rect(0, 0, s.x, s.y);
        }
    }
    public float FillWidth
    {
        get { return transform.localScale.x; }
        set
        {
            Vector3 s = transform.localScale;
            s.x = value;
            transform.localScale = s;
        }
    }
    public float FillHeight
    {
        get { return transform.localScale.y; }
        set
        {
            Vector3 s = transform.localScale;
            s.y = value;
            transform.localScale = s;
        }
    }
}

public class UIFilledSprite : UISprite { }

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public float width, height;     // the art's pixel size (see UISprite.SetIconEx); 0: none
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mText = "";
    public bool isPassword;
    /// <summary>
    /// This is a plain flag here, so setting it changes nothing else. NGUI's selected property
    /// makes the input the camera's selected object, or clears that selection.
    /// </summary>
    public bool selected;
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UIDrawCall
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 clipRange;
    public Vector2 clipSoftness = new Vector2(40f, 40f);
    bool mRefreshed;
    Vector4 mClip;
    Vector3 mPos;

    // The maker's additions: Refresh notes the clip and position that CheckVisibility compares against.
    public void Refresh()
    {
        mRefreshed = true;
        mClip = clipRange;
        mPos = transform.localPosition;
    }
    public bool CheckVisibility { get { return !mRefreshed || mClip.x != clipRange.x || mClip.y != clipRange.y || mClip.z != clipRange.z || mClip.w != clipRange.w || mPos != transform.localPosition; } }
}

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = new Vector3(1f, 0f, 0f);
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target = Vector3.zero;
}

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
}

public class UIButtonScale : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start() { Reposition(); }

    // Active children in name order, row by row (Horizontal) or column by column.
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
            if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));
        // This stub always sorts by name. NGUI's grid sorts only when its sorted option is on, and
        // otherwise keeps the children in hierarchy order.
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    /// <summary>
    /// This stub reacts only to clicks. NGUI's version fires on the event its trigger setting picks
    /// (click, hover, press, release or double-click) and can also message the target's children.
    /// </summary>
    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    // The maker's addition: activates the object and answers true, for use inside a condition.
    public static bool ActivateEndReturnTrue(Transform t)
    {
        SetActive(t.gameObject, true);
        return true;
    }
}
