using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Mask piece: soap colours it, and the shower plays its "out" animation.
/// </summary>
public class facewashwork : MonoBehaviour {
	public GameObject soap;
	public GameObject shower,mask,waterDrop;
	public static int count;
	public Sprite pinkSpr,blueSpr,yellowSpr,greenSpr;
   
	// Use this for initialization
	void Start () {
		// The shared count starts again with the scene, so a replay washes the mask anew.
		count = 0;
	     
       
	}
	bool isfirst=false;
	// Update is called once per frame
	void Update () {
		if (GetComponent<Collider2D> ().bounds.Intersects (soap.GetComponent<Collider2D> ().bounds) && AppController.soapcolor!=null) {
			GetComponent<SpriteRenderer>().sprite= AppController.soapcolor;
			
			GetComponent<SpriteRenderer> ().enabled = true;

			GetComponent<Animator> ().enabled = true;
		}
		if (GetComponent<Collider2D> ().bounds.Intersects (shower.GetComponent<Collider2D> ().bounds) ) {
			waterDrop.SetActive (true);
			if (GetComponent<SpriteRenderer> ().enabled && AppController.soapcolor!=null ) {
				GetComponent<Animator> ().SetBool ("out", true);
				// Counts frames, not washes: each frame of shower overlap on a visible mask adds
				// one, so the mask hides after eight such frames. The count is static, shared by
				// the mask's pieces, and reset at Start.
				count++;

			}
		}
		if (count > 7) {
			mask.SetActive (false);

		}
	}

	/// <summary>
	/// Hides this mask piece, possibly from an animation event.
	/// </summary>
	void changeBool(){

		GetComponent<Animator> ().enabled = false;
		GetComponent<SpriteRenderer> ().enabled = false;
       
        gameObject.SetActive (false);
      
	}
}
