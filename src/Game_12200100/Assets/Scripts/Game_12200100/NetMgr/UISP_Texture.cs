/*
 * Each LateUpdate reads the current aspect category from UISP_Camera and copies the local position
 * and scale set in the inspector for 4:3, 16:10 or 16:9 onto this transform. NONE and any other
 * value leave the transform untouched.
 */
using UnityEngine;

// 按屏幕比例调整 UI_Texture 位置和缩放的脚本
public class UISP_Texture : MonoBehaviour {

    /// <summary>
    /// 显示用的 纹理组件
    /// </summary>
    public UITexture texture;

    
    
    /// <summary>
    /// 16:9 的位置参数
    /// </summary>
    public Vector3 AspcetLPosition_16_9 = new Vector3();
    /// <summary>
    /// 16:9 的缩放参数
    /// </summary>
    public Vector3 AspcetLScale_16_9 = new Vector3();

    /// <summary>
    /// 16:10 的位置参数
    /// </summary>
    public Vector3 AspcetLPosition_16_10 = new Vector3();
    /// <summary>
    /// 16:10 的缩放参数
    /// </summary>
    public Vector3 AspcetLScale_16_10 = new Vector3();

    /// <summary>
    /// 4:3 的位置参数
    /// </summary>
    public Vector3 AspcetLPosition_4_3 = new Vector3();
    /// <summary>
    /// 4:3 的缩放参数
    /// </summary>
    public Vector3 AspcetLScale_4_3 = new Vector3();


	void Start ()
    {
	}
	
	void Update ()
    {
	
	}

    /// <summary>
    /// Running in LateUpdate applies the values after the frame's Update calls, so changes made to
    /// this transform in Update are overwritten each frame.
    /// </summary>
    void LateUpdate()
    {
        switch(UISP_Camera.CURRENT_ASPECT)
        {
            // While no ratio has been detected, the current transform is kept.
            case  ASPECT_RATIO.NONE:
                {
                    
                    break;
                }
            case ASPECT_RATIO.L4_3:
                {
                    // Vector3 fields default to zero, so a ratio whose scale is left unset in the
                    // inspector shrinks this object to zero size.
                    this.transform.localPosition = AspcetLPosition_4_3;
                    this.transform.localScale = AspcetLScale_4_3;
                    break;
                }
            case ASPECT_RATIO.L16_10:
                {
                    this.transform.localPosition = AspcetLPosition_16_10;
                    this.transform.localScale = AspcetLScale_16_10;
                    break;
                }
            case ASPECT_RATIO.L16_9:
                {
                    this.transform.localPosition = AspcetLPosition_16_9;
                    this.transform.localScale = AspcetLScale_16_9;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
