/*
 * Test helper whose Start instantiates ten copies of Item as children of this object at unit
 * scale, named "Item 0" through "Item 9".
 */
using UnityEngine;

namespace Game_12201100
{
	public class test : MonoBehaviour 
	{
        public GameObject Item;
		void Start ()
		{
			for(int i = 0; i < 10;i++)
			{
				GameObject go = Instantiate(Item) as GameObject;
				go.transform.parent = this.transform;
				go.transform.localScale = Vector3.one;
				go.gameObject.name = "Item " + i.ToString();
			}
		}
		
	}
}
