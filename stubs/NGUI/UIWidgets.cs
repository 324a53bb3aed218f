// Stand-in for NGUI's widgets: they keep their state (text, sprite name, texture, alpha, size) and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public Texture mainTexture { get; set; }

    public void MakePixelPerfect()
    {
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector2 clipOffset;
}

/// <summary>A button: NGUI's OnClick message runs its onClick list.</summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    private GameObject mTweenTarget;

    /// <summary>The object the button's colour tweens; NGUI sets it to the button itself.</summary>
    public GameObject tweenTarget
    {
        get { return mTweenTarget ?? gameObject; }
        set { mTweenTarget = value; }
    }

    protected virtual void OnClick()
    {
        if (isEnabled && enabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }

    public string hoverSprite;
    private string mNormalSprite;

    /// <summary>The sprite of the normal state: the button's own UISprite shows it.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }
}

/// <summary>A text input: setting value runs onChange.</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? string.Empty;
            if (mValue != value)
            {
                mValue = value;
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}

/// <summary>
/// A check box; a click flips it, and setting value runs onChange. Toggles of one group (not 0) are radio
/// buttons: checking one unchecks the others, and a checked one stays checked. startsActive checks it at Start.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    private void Set(bool state)
    {
        if (mValue != state)
        {
            if (state && group != 0)
            {
                foreach (UIToggle other in list.ToArray())
                {
                    if (other != this && other.group == group)
                    {
                        other.Set(false);
                    }
                }
            }
            mValue = state;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    private void Start()
    {
        if (startsActive)
        {
            value = true;
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public Transform thumb;
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;

    public OnDragFinished onDragFinished;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue != value)
            {
                mValue = value;
                EventDelegate.Execute(onChange);
            }
        }
    }
}

/// <summary>
/// A slider: NGUI's press on it moves the value to the pointer, and the release ends the drag (onDragFinished).
/// Without layout, the stand-in lays every slider over the screen's width.
/// </summary>
public class UISlider : UIProgressBar
{
    private void OnPress(bool pressed)
    {
        if (enabled)
        {
            value = Input.mousePosition.x / Screen.width;
            if (!pressed && onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }
}

/// <summary>A sprite animation: frames is the number of sprites it plays (none without art).</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = string.Empty;

    private bool mActive = true;

    public int frames
    {
        get { return 0; }
    }

    public void ResetToBeginning()
    {
    }

    /// <summary>Whether it starts again after its last frame; the blank art has no frames to run out, so it plays on.</summary>
    public bool loop = true;

    /// <summary>Playing until paused: without frames it never reaches its end.</summary>
    public bool isPlaying
    {
        get { return mActive; }
    }

    /// <summary>Play and Pause keep whether it plays.</summary>
    public void Play()
    {
        mActive = true;
    }

    public void Pause()
    {
        mActive = false;
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(", ", objs));
    }
}

/// <summary>NGUI's click-to-activate: a click sets its target's active state, as the editor wired it.</summary>
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    private void OnClick()
    {
        if (target != null)
        {
            target.SetActive(state);
        }
    }
}

/// <summary>NGUI's button message: a click sends functionName to the target (the button itself when none), as the editor wired it.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName))
        {
            (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>
/// A drop-down list: a click opens it, its items as labels under a child "Drop-down List", each named after its text;
/// a click on an item selects it (value, whose onChange runs while isOpen holds) and closes the list. Setting value
/// from code runs onChange too, with isOpen false. A disabled list does not open.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mSelectedItem;
    private GameObject mChild;

    public static bool isOpen
    {
        get { return current != null && current.mChild != null; }
    }

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                UIPopupList old = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = old;
            }
        }
    }

    public void Clear()
    {
        items.Clear();
    }

    public void AddItem(string text)
    {
        items.Add(text);
    }

    private void OnClick()
    {
        if (mChild != null)
        {
            Close();
        }
        else if (enabled && items.Count > 0)
        {
            mChild = new GameObject("Drop-down List");
            mChild.transform.parent = transform;
            foreach (string item in items)
            {
                GameObject label = new GameObject(item);
                label.transform.parent = mChild.transform;
                label.AddComponent<UILabel>().text = item;
                label.AddComponent<Item>().list = this;
            }
        }
    }

    private void Close()
    {
        Destroy(mChild);
        mChild = null;
    }

    private class Item : MonoBehaviour
    {
        public UIPopupList list;

        private void OnClick()
        {
            list.value = name;
            list.Close();
        }
    }
}
