using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paint brush: while one is held iscolor is on, so neewColoring paints, in this brush's colour;
/// released, it slides back.
/// </summary>
public class paintbrushdrag : MonoBehaviour {
	private bool detected = false;
	private bool islerp = false;
	private Vector3 initialPosition;
	private Vector2 offset;
	private float t = 0;
	public GameObject panel;
	public int colorIndex;
	public static bool iscolor;
	/// <summary>
	/// Static and shared by every brush, so only one of them can be picked up at a time.
	/// </summary>
	public static bool notfirsttime = false;

	void Update () {
		if (Utility.isTouched ()) {
			if (Utility.getTouched_Phase2D () == TouchPhase.Began && !notfirsttime && GetComponent<Collider2D> () == Physics2D.OverlapPoint (Utility.getPositionVector2 ())) {
				offset = new Vector2 (transform.position.x - Utility.getPositionVector2 ().x, transform.position.y - Utility.getPositionVector2 ().y);
				initialPosition = transform.position;
				notfirsttime = true;
				detected = true;
				iscolor = true;
				AppController.paintColorSelected = colorIndex;
				panel.GetComponent<ScrollRect> ().enabled = false;
			}
			if (detected) {
				transform.position = new Vector3 (Utility.getPositionVector2 ().x + offset.x, Utility.getPositionVector2 ().y + offset.y, transform.position.z);
			}
			if (Utility.getTouched_Phase2D () == TouchPhase.Ended && detected) {
				detected = false;
				iscolor = false;
				islerp = true;
				panel.GetComponent<ScrollRect> ().enabled = true;
			}
		}
		if (islerp && !detected) {
			t += Time.deltaTime * 3f;
			if (t <= 1) {
				transform.position = new Vector3 (Mathf.Lerp (transform.position.x, initialPosition.x, t), Mathf.Lerp (transform.position.y, initialPosition.y, t), transform.position.z);
			} else {
				transform.position = initialPosition;
				notfirsttime = false;
				t = 0;
				islerp = false;
			}
		}
	}
}
