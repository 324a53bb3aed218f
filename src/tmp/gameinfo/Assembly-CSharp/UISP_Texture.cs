/*
 * Each LateUpdate, sets this object's local position and scale to the pair configured for
 * UISP_Camera.CURRENT_ASPECT, with separate pairs for 4:3, 16:10 and 16:9. NONE leaves the
 * transform untouched. Because this runs in LateUpdate, it overrides any change made to the
 * transform in Update during the same frame.
 */
using UnityEngine;


public class UISP_Texture : MonoBehaviour
{
	public UITexture texture;
	
	public Vector3 AspcetLPosition_16_9;
	public Vector3 AspcetLScale_16_9;
	
	public Vector3 AspcetLPosition_16_10;
	public Vector3 AspcetLScale_16_10;
	
	public Vector3 AspcetLPosition_4_3;
	public Vector3 AspcetLScale_4_3;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	
	}

    void LateUpdate()
    {
			switch(UISP_Camera.CURRENT_ASPECT)
			{
			case ASPECT_RATIO.NONE:
				break;
			case ASPECT_RATIO.L4_3:
				
				transform.localPosition = AspcetLPosition_4_3;
				transform.localScale = AspcetLScale_4_3;
				break;
			case ASPECT_RATIO.L16_10:
				
				transform.localPosition =AspcetLPosition_16_10;
				transform.localScale = AspcetLScale_16_10;
				break;
			case ASPECT_RATIO.L16_9:
				transform.localPosition = AspcetLPosition_16_9;
				transform.localScale = AspcetLScale_16_9;
				break;
			}
    }
}
