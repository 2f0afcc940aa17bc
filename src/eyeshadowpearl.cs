/*
 * Drags a visible remover pearl by touch while cross.isDb is false, erasing paint from two
 * newColoring targets. Each grab shows the pearl, locks scrolling and turns remover painting on
 * with the pearl as brush, and each drag frame sets AppController.isRemover. Release turns
 * painting off on both targets, clears that flag and unlocks scrolling at once. A glide then
 * returns the pearl, hides it and snaps it home.
 */
using UnityEngine;
using UnityEngine.UI;
public class eyeshadowpearl : MonoBehaviour {

	// Use this for initialization
	private bool detected = false;
	private bool isdragged=false;
	private bool islerp=false;

	private Vector3 initialPosition;
	private Vector2 offset;

	/// <summary>
	/// Per instance and not a grab gate: a touch mid-return halts the glide and keeps the first
	/// saved start, and the glide resumes with t carried over.
	/// </summary>
	private bool isFirstTime=false;

	private float t=0;
	public GameObject myObj1,myobj2;
	public GameObject panel;





	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (Utility.isTouched()&&!cross.isDb) {
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Began) {
				if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (Utility.getPositionVector2 ())) {
					offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y );
					if (!isFirstTime) {
						initialPosition = transform.position;
						isFirstTime = true;
					}

					GetComponent<SpriteRenderer> ().enabled = true;
					detected = true;




					panel.GetComponent<ScrollRect>().enabled = false;
					myObj1.GetComponent<newColoring>().setPaintServicesOn(true,gameObject);
					myobj2.GetComponent<newColoring>().setPaintServicesOn(true,gameObject);

				}
			}
			if (detected) {
				gameObject.GetComponent<Transform> ().position = new Vector3((Utility.getPositionVector2().x  + offset.x ),Utility.getPositionVector2().y  + offset.y , GetComponent<Transform>().position.z);
				isdragged = true;
				AppController.isRemover = true;

			}
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Ended && detected) {
				detected = false;
				AppController.isRemover = false;
				myobj2.GetComponent<newColoring>().setPaintServicesOff();
				myObj1.GetComponent<newColoring>().setPaintServicesOff();
				panel.GetComponent<ScrollRect>().enabled = true;
				if (isdragged) {
					islerp = true;

					isdragged = false;


				}


			}
		}
		if (islerp&&!detected) {
			t += Time.deltaTime;
			if (t <= 1) {
				// The return lasts about a second, and the factor t/1.5 peaks near 0.67.
				transform.position = new Vector3 (Mathf.Lerp (transform.position.x, initialPosition.x, t / 1.5f), Mathf.Lerp (transform.position.y, initialPosition.y, t / 1.5f), 0);

			} else {


				GetComponent<SpriteRenderer> ().enabled = false;
				transform.position = initialPosition;
				isFirstTime=false;
				t = 0;
				islerp = false;

			}
		}


	}
}
