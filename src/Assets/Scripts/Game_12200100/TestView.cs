using UnityEngine;

public class TestView : Singleton<TestView> {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
