/*
 * Sets pieces of allUi each frame by the current ScrollSnapRect page. Up to page four, it turns
 * off pieces tied to other pages: 0 after page zero, 1, 2, 6 and 7 off page one, 3 off page two, 4
 * off page three. Off page one it also shows 8 and 9 at fixed places, unrotated. Piece 5 is on
 * only past page seven.
 */
using UnityEngine;

public class deactivateUi : MonoBehaviour {

	public GameObject[] allUi;

	void Start () {

	}

	void Update () {
		if (ScrollSnapRect._currentPage <= 4) {
			if (ScrollSnapRect._currentPage > 0) {
				allUi [0].SetActive (false);
			}
			if (ScrollSnapRect._currentPage > 1 || ScrollSnapRect._currentPage < 1) {
				allUi [1].SetActive (false);
				allUi [2].SetActive (false);
				allUi [6].SetActive (false);
				allUi [7].SetActive (false);
				allUi [8].SetActive (true);
				allUi [9].SetActive (true);
				allUi [8].transform.localPosition = new Vector2 (0.98f, -0.1f);
				allUi [9].transform.localPosition = new Vector2 (-0.75f, -0.15f);
				allUi [8].transform.eulerAngles = new Vector3 (0, 0, 0);
				allUi [9].transform.eulerAngles = new Vector3 (0, 0, 0);
			}
			if (ScrollSnapRect._currentPage > 2 || ScrollSnapRect._currentPage < 2) {
				allUi [3].SetActive (false);
			}
			if (ScrollSnapRect._currentPage > 3 || ScrollSnapRect._currentPage < 3) {
				allUi [4].SetActive (false);
			}
		}
		if (ScrollSnapRect._currentPage > 7) {
			if (ScrollSnapRect._currentPage > 0) {
				allUi [5].SetActive (true);
			}
		} else {
			allUi [5].SetActive (false);
		}
	}
}
