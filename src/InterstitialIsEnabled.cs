/*
 * Raises AppController.isInterStitial on enable and clears it on disable.
 */
using UnityEngine;

public class InterstitialIsEnabled : MonoBehaviour {

	void OnEnable () {
		AppController.isInterStitial = true;
	}

	void OnDisable () {
		AppController.isInterStitial = false;
	}
}
