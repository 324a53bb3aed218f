/*
 * Drives a help panel. The close button fades the panel out and then destroys it through Loading.
 * Two toggles show or hide the control and fish background pages, and a third saves whether help
 * opens at game start. Start wires each handler only when its widget is assigned, then sets the
 * start toggle from GameSet.IsOpenHelpOnStart.
 */
using UnityEngine;

namespace Game_40000108
{
	public class UIHelp_40000108 : MonoBehaviour 
	{
		public GameObject FishBG;
		public GameObject ControlBG;

		public UIButton UIBtn_Close;

		public UIToggle UIToggle_Control;
		public UIToggle UIToggle_Key;
		public UIToggle UIToggle_IsStartOpen;

		// Use this for initialization
		void Start () 
		{
			if (UIBtn_Close) 
			{
				EventDelegate.Set (UIBtn_Close.onClick, OnBtnClosePress);
			}
			if (UIToggle_Control)
			{
				EventDelegate.Set (UIToggle_Control.onChange, OnToggleControlChange);
			}
			if (UIToggle_Key)
			{
				EventDelegate.Set (UIToggle_Key.onChange, OnToggleFishChange);
			}
			if (UIToggle_IsStartOpen)
			{
				EventDelegate.Set (UIToggle_IsStartOpen.onChange, OnToggleStartOpenChange);
			}
			if (UIToggle_IsStartOpen) 
			{
                UIToggle_IsStartOpen.value = GameSet.IsOpenHelpOnStart;
			}
		}

		public void DestroyGameObject() 
		{
            Loading.Instance.DestroyGameObject(this.gameObject);
		}

		void OnBtnClosePress() 
		{
			GetComponent<TweenAlpha> ().PlayReverse ();
			// The reverse fade starts first, and the panel is destroyed only when the tween
			// finishes.
			GetComponent<TweenAlpha> ().SetOnFinished (DestroyGameObject);
		}
		void OnToggleControlChange() 
		{
			if (UIToggle_Control.value == true) 
			{
				ControlBG.SetActive (true);
			} 
			else 
			{
				ControlBG.SetActive (false);
			}
		}
		void OnToggleFishChange() 
		{
			if (UIToggle_Key.value == true) 
			{
				FishBG.SetActive (true);
			} 
			else 
			{
				FishBG.SetActive (false);
			}
		}
		void OnToggleStartOpenChange() 
		{
            // The choice is stored as 1 or 0 under GameSet's key. It is also copied to the static
            // flag that Start reads into the toggle.
            PlayerPrefs.SetInt(GameSet.Key_IsOpenHelpOnStart, UIToggle_IsStartOpen.value ? 1 : 0);
            GameSet.IsOpenHelpOnStart = UIToggle_IsStartOpen.value;
		}


	}
}
