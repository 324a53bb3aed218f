/*
 * Sizes the assigned UITexture to the screen's pixel width and height once, on start.
 */
using UnityEngine;

public class UISHIPei : MonoBehaviour
{
    public UITexture tex;

	void Start ()
    {
        tex.width = Screen.width;
        tex.height = Screen.height;
	}
	
}
