/*
 * Sets the attached camera's orthographic size once at start, from the screen's width-to-height
 * ratio, and stores the matched ratio bucket in a static field.
 */
using UnityEngine;

public class UISP_Camera : MonoBehaviour {

    
    public static ASPECT_RATIO CURRENT_ASPECT = ASPECT_RATIO.NONE;

    Camera thisCamera;


    public float L16_9 = 1.193075f;
    public float L16_10 = 1.227119f;
    public float L4_3 = 1.016223f;

    void Start()
    {
        thisCamera = transform.GetComponent<Camera>();
        if (thisCamera != null)
        {
            float asp = (float)Screen.width / (float)Screen.height;
            // The three ranges do not overlap. For example, 1920x1080 gives 1.78 (L16_9), 1280x800
            // gives 1.6 (L16_10) and 1024x768 gives 1.33 (L4_3).
            if (asp >= 1.62f)
            {
                thisCamera.orthographicSize = L16_9;
                CURRENT_ASPECT = ASPECT_RATIO.L16_9;
            }
            if (asp >= 1.4f && asp < 1.62f)
            {
                thisCamera.orthographicSize = L16_10;
                CURRENT_ASPECT = ASPECT_RATIO.L16_10;
            }
            if (asp < 1.4f)
            {
                thisCamera.orthographicSize = L4_3;
                CURRENT_ASPECT = ASPECT_RATIO.L4_3;
            }

            thisCamera.aspect = asp;
            thisCamera.ResetAspect();
        }
    }
    void Update()
    {
        
    }

}
