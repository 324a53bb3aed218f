/*
 * Decides at startup whether the screen has a tablet-like aspect ratio, stores that in a static
 * flag and loads one of two loading scenes, keeping this object alive across scene loads.
 */
using UnityEngine;
using Game_12200100;

/// <summary>
///     移动平台url 需特殊处理的需求
///     1.保证加载场景正常大小，避免由于分辨率问题，加载场景大小正常
/// </summary>
public class CheckWide : MonoBehaviour
{

    public static bool IsIpad;

    // Use this for initialization
    void Start()
    {
        float wide = (float)Screen.width / (float)Screen.height;
        Debug.LogWarning(Screen.width + " / " + Screen.height + " = " + wide);
        // Width over height strictly between 1 and 1.4 counts as tablet; e.g. 1024x768 gives 1.33
        // and sets the flag, while 1920x1080 gives 1.78 and clears it.
        if (wide > 1f && wide < 1.4f)
        {
            IsIpad = true;
        }
        else
        {
            IsIpad = false;
        }
        Debug.LogWarning("Check is ipad ==" + IsIpad);
        DontDestroyOnLoad(this.gameObject);

        if (IsIpad)
        {
            Application.LoadLevel("Loading_Pad");
        }
        else
        {
            Application.LoadLevel("Loading");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
