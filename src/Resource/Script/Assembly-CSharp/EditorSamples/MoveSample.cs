using UnityEngine; 

public class MoveSample : MonoBehaviour {

	// Reminder: iTween's methods can be written in JavaScript, C# or Boo.
	
	void Start(){
		iTween.MoveBy(gameObject,iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}

}
