using UnityEngine;

public class UISHIPei : MonoBehaviour
{

	public UITexture tex;
	// Use this for initialization
	void Start () 
	{
		// Sized once at start, so a later change of screen resolution is not followed.
		tex.width = Screen.width;
		tex.height = Screen.height;
	}
	
}
