// Stand-in for NGUI's tweens and layout: a tween moves its value from 'from' to 'to' over its duration, then
// runs onFinished and stops; a grid or table lays out its children when asked. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;

    protected virtual void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + Time.deltaTime / Mathf.Max(duration, 0.0001f));
        OnUpdate(mFactor);
        if (mFactor >= 1f)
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
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        EventDelegate.Set(onFinished, callback);
    }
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
