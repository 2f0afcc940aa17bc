/*
 * Drags a lash brush by touch while cross.isDb is false, painting the lash as it moves. A grab
 * needs a touch that begins over this collider while the shared static flag is clear. It saves the
 * start, turns painting on, locks scrolling, sets both sprites and enables the lash collider.
 * Release disables that collider and starts a one-second glide back that restores the shadow
 * sprite halfway.
 */
using UnityEngine;
using UnityEngine.UI;
public class eyelashesWork : MonoBehaviour {

	// Use this for initialization
	private bool detected = false;
	private bool isdragged=false;
	private bool islerp=false;

	private Vector3 initialPosition;
	private Vector2 offset;

	private float t=0;
	public GameObject panel;
	public GameObject eyeLash,nib;
	public Sprite myeyeLash;
	public Sprite shadowObj;
	public Sprite nonShadowObj;
	/// <summary>
	/// Static, so no other eyelashesWork can be grabbed until this one's return finishes.
	/// </summary>
	public static bool notfirsttime=false;
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (Utility.isTouched()&&!cross.isDb) {
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Began) {
				if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (Utility.getPositionVector2 ()) && (!notfirsttime)) {
					// No lift here: the first drag frame keeps the brush where it was under the
					// finger.
					offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y );
					if (!notfirsttime) {
						initialPosition = transform.position;
						notfirsttime = true;
					}
					detected = true;



					// Turns painting on for the lash, not as a remover, with this nib as the brush;
					// the painting itself is done in newColoring.
					eyeLash.GetComponent<newColoring>().setPaintServicesOn(false,nib);
					panel.GetComponent<ScrollRect>().enabled = false;
					GetComponent<SpriteRenderer>().sprite= nonShadowObj;
					eyeLash.GetComponent<SpriteRenderer>().sprite = myeyeLash;
					eyeLash.GetComponent<Collider2D>().enabled=true;
				}
			}

			if (detected) {
				
				gameObject.GetComponent<Transform> ().position = new Vector3((Utility.getPositionVector2().x  + offset.x ),Utility.getPositionVector2().y  + offset.y , GetComponent<Transform>().position.z);
				isdragged = true;


			}
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Ended && detected) {
				detected = false;
				eyeLash.GetComponent<Collider2D> ().enabled = false;
				if (isdragged) {
					islerp = true;

					isdragged = false;


				}



			}
		}
		if (islerp&&!detected) {
			t += Time.deltaTime;
			if (t <= 1) {
				// t grows by frame time, so the return lasts about a second; t/1.05 stays below 1,
				// hence the exact snap to the start once t passes 1.
				transform.position = new Vector3 (Mathf.Lerp (transform.position.x, initialPosition.x, t / 1.05f), Mathf.Lerp (transform.position.y, initialPosition.y, t / 1.05f), 0);
				if(t>=0.5f){
					GetComponent<SpriteRenderer> ().sprite = shadowObj;
				}
			} else {


				transform.position = initialPosition;
				notfirsttime = false;
				panel.GetComponent<ScrollRect> ().enabled = true;
				t = 0;
				islerp = false;

			}
		}


	}
}
