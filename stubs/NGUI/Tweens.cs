// Stand-in for NGUI's tweens and sprite animation, running on the engine stand-in's Time.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;
    float mDir = 1f;

    void Update()
    {
        // The factor is passed to OnUpdate as it moves, in even steps each frame, while NGUI's
        // tweener first reshapes it with its easing method or animation curve.
        float step = (duration > 0f ? 1f / duration : 1000f) * Time.deltaTime;
        mFactor += mDir * step;
        if (style == Style.Loop && mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            // Stopped before the callback, which may play it again (also back from where it rests).
            if (mFactor == 1f && mDir > 0f || mFactor == 0f && mDir < 0f) enabled = false;
            Finished();
        }
        else OnUpdate(Mathf.Clamp01(mFactor), false);
    }

    // Sends callWhenFinished to eventReceiver, or else to the first of this object and its parents that has it.
    void Finished()
    {
        if (string.IsNullOrEmpty(callWhenFinished)) return;
        GameObject receiver = eventReceiver;
        // With no eventReceiver, this stub looks for a receiver on the object and then its
        // parents. NGUI's tweener sends callWhenFinished only to an eventReceiver that is set.
        for (Transform t = transform; receiver == null && t != null; t = t.parent)
            if (Engine.HasMethod(t.gameObject, callWhenFinished)) receiver = t.gameObject;
        if (receiver != null) receiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        enabled = true;
    }

    public void Reset()
    {
        mFactor = mDir < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    [SerializeField] float mAlpha = 1f;

    // The alpha of the widget on this object, else a value of its own.
    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : mAlpha;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            mAlpha = value;
        }
    }
    protected override void OnUpdate(float factor, bool isFinished) { alpha = from * (1f - factor) + to * factor; }
}

// Plays namePrefix + "0" .. namePrefix + (Frames-1) on the UISprite beside it (no atlas here to list the frames).
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    const int Frames = 4;
    public delegate void EndCallBack(GameObject go);

    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    public EndCallBack mEndCallBack;

    bool mActive = true;
    int mIndex;
    float mDelta;

    public bool isPlaying
    {
        get { return mActive; }
        set { mActive = value; }
    }
    public int nSetmIndex
    {
        get { return mIndex; }
        set { mIndex = value; }
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (rate > mDelta) return;
        mDelta -= rate;
        if (++mIndex >= Frames)
        {
            mIndex = 0;
            mActive = loop;
            if (!loop)
            {
                if (mEndCallBack != null) mEndCallBack(gameObject);
                return;
            }
        }
        GetComponent<UISprite>().spriteName = namePrefix + mIndex;
    }

    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = namePrefix + mIndex;
    }
}
