/*
 * On start, creates ten copies of Item as children of this object, named "Item 0" to "Item 9",
 * each with a local scale of one.
 */
using UnityEngine;

public class test : MonoBehaviour {

    public GameObject Item;

	// Use this for initialization
	void Start ()
    {
        for(int i=0;i<10;i++)
        {
            GameObject g = Instantiate(Item) as GameObject;
            g.transform.parent = this.transform;
            g.transform.localScale = Vector3.one;
            g.name = "Item " + i.ToString();
        }
	}
}
