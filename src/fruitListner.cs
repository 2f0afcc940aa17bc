/*
 * Each frame this collider's bounds overlap lefteye's, the left eye's sprite renderer is switched
 * on and stays on.
 */
using UnityEngine;

public class fruitListner : MonoBehaviour {
    public GameObject lefteye, righteye, fruit;
 
	void Start () {
	    
	}

	void Update () {
        if ((GetComponent<Collider2D>().bounds.Intersects(lefteye.GetComponent<Collider2D>().bounds)))
        {
            lefteye.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
