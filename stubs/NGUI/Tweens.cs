// Stand-in for NGUI's tweens and layout: a tween moves its value from 'from' to 'to' over its duration, then
// runs onFinished and stops; a grid or table lays out its children when asked. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>The easing of the factor; only Linear is used.</summary>
    public enum Method
    {
        Linear,
    }

    public float duration = 1f;
    public Method method = Method.Linear;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;

    protected virtual void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + mDirection * Time.deltaTime / Mathf.Max(duration, 0.0001f));
        OnUpdate(mFactor);
        if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);

    public void ResetToBeginning()
    {
        mFactor = 0f;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        EventDelegate.Set(onFinished, callback);
    }

    /// <summary>The tween of this kind on the object (added if none), restarted from the beginning with this duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.mFactor = 0f;
        tween.mDirection = 1f;
        tween.enabled = true;
        return tween;
    }

    private float mDirection = 1f;

    /// <summary>Plays the tween backwards from where it stands to its beginning, then runs onFinished.</summary>
    public void PlayReverse()
    {
        mDirection = -1f;
        enabled = true;
    }

    /// <summary>How it plays; only Once is used.</summary>
    public enum Style
    {
        Once,
    }

    public Style style = Style.Once;
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>Moves the object from where it is to pos over duration.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Lays its active children out in rows of cells when repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(cellWidth * index, 0f, 0f);
                index++;
            }
        }
    }
}

public class UITable : UIGrid
{
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from = Quaternion.identity;
    public Quaternion to = Quaternion.identity;

    /// <summary>Turns the object from its rotation to rot over duration.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        return tween;
    }

    /// <summary>The normalized blend of the two rotations, along the shorter way.</summary>
    protected override void OnUpdate(float factor)
    {
        float sign = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0f ? -1f : 1f;
        Quaternion q = new Quaternion(from.x + (sign * to.x - from.x) * factor, from.y + (sign * to.y - from.y) * factor,
            from.z + (sign * to.z - from.z) * factor, from.w + (sign * to.w - from.w) * factor);
        float length = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        transform.localRotation = new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
    }
}
