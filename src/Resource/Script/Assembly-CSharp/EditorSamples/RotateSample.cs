using UnityEngine; 

public class RotateSample : MonoBehaviour {

	// Reminder: iTween's methods can be written in JavaScript, C# or Boo.
	
	void Start(){
		iTween.RotateBy(gameObject,iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}

}
