/*
 * A click flips the linked toggle, and buttonObject is shown only while the pointer is over this
 * widget.
 */
using UnityEngine;

public class buttonhide : MonoBehaviour {

    public GameObject buttonObject;
    public UIToggle UIToggle_button;
    void Start() {
	
	}

    void OnClick() {
        UIToggle_button.value = !UIToggle_button.value;
    }

    void OnHover(bool isOver)
    {
        buttonObject.gameObject.SetActive(isOver);
    }
    
}
