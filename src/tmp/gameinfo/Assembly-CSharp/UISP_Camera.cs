/*
 * Sizes an orthographic camera to the screen's width-to-height ratio on start, choosing one of
 * three configurable sizes and storing the chosen bucket in a shared static field.
 */
using UnityEngine;

public enum ASPECT_RATIO
{
    NONE,
    L4_3,
    L16_10,
    L16_9
}


public class UISP_Camera : MonoBehaviour
{
	
    /// <summary>
    /// Stays NONE until a Start finds a Camera on its object.
    /// </summary>
    public static ASPECT_RATIO CURRENT_ASPECT = ASPECT_RATIO.NONE;
	
	private Camera thisCamera;

	public float L16_9 = 1.193075f;
	public float L16_10 = 1.227119f;
	public float L4_3 = 1.016223f;
	
	
	void Start ()
	{

        thisCamera = this.transform.GetComponent<Camera>();
	
        if (thisCamera != null)
        {
            float tar = (float)Screen.width/(float)Screen.height;
            // The ranges never overlap, so one branch runs: 1920x1080 gives 1.78 (16:9), 1280x800
            // gives 1.6 (16:10), 1024x768 gives 1.33 (4:3).
            if(tar >= 1.62f)
            {
                thisCamera.orthographicSize = L16_9;
                CURRENT_ASPECT = ASPECT_RATIO.L16_9;
            }
            if(tar >= 1.4f && tar < 1.62f)
            {
                thisCamera.orthographicSize = L16_10;
                CURRENT_ASPECT = ASPECT_RATIO.L16_10;
            }
            if(tar < 1.40f)
            {
                thisCamera.orthographicSize = L4_3;
                CURRENT_ASPECT = ASPECT_RATIO.L4_3;
            }
			thisCamera.aspect = tar;
			thisCamera.ResetAspect();
        }

	}
	


	void Update ()
	{
	
	}
}
