// Stand-in for NGUI's scroll view and its spring: a SpringPanel moves its panel's object toward target, a
// little each frame, and shifts the panel's clip offset the other way, so the content scrolls in the clip
// area; it turns itself off at the target. Nothing is drawn.
using UnityEngine;

/// <summary>
/// Empty here; NGUI's UIScrollView drags and scrolls its panel.
/// </summary>
public class UIScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    private void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Distance(before, target) < 0.5f ? target : Vector3.Lerp(before, target, Mathf.Min(1f, strength * Time.deltaTime));
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        }
        if (after == target)
        {
            enabled = false;
        }
    }
}
