using UnityEngine;

/// <summary>
/// 让一个游戏物体跳转场景后不销毁
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {


	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
