using UnityEngine;
using Anima2D;

/// <summary>
/// Swaps in the new fin when this collider is clicked.
/// </summary>
public class playitOn : MonoBehaviour {

	// Use this for initialization
	public GameObject fin;
	public SpriteMesh newfin;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Utility.isClicked_2D(GetComponent<Collider2D>())){
			fin.GetComponent<SpriteMeshInstance>().spriteMesh = newfin;

		}

	}
	void OnMouseButtonDown(){
	}
}
