using UnityEngine;

/// <summary>
/// Pointer helpers for the 2D scripts, read through Input's mouse, and the shared dialog flags.
/// </summary>
public class Utility {
	public static bool showNoNet, isRewardAd, AdMobShowed;

	/// <summary>
	/// True on the press frame, while held and on the release frame, so Ended is seen inside it.
	/// </summary>
	public static bool isTouched () {
		return Input.GetMouseButtonDown (0) || Input.GetMouseButton (0) || Input.GetMouseButtonUp (0);
	}

	public static TouchPhase getTouched_Phase2D (int index = 0) {
		if (Input.GetMouseButtonDown (0)) {
			return TouchPhase.Began;
		}
		return Input.GetMouseButton (0) ? TouchPhase.Moved : TouchPhase.Ended;
	}

	/// <summary>
	/// The world point under the pointer.
	/// </summary>
	public static Vector2 getPositionVector2 () {
		return Camera.main.ScreenToWorldPoint (Input.mousePosition);
	}

	/// <summary>
	/// A click is a press over the collider.
	/// </summary>
	public static bool isClicked_2D (Collider2D collider) {
		return Input.GetMouseButtonDown (0) && is2dColliderFound_underWorldPositionVector2D (getPositionVector2 (), collider);
	}

	public static bool is2dColliderFound_underWorldPositionVector2D (Vector2 position, Collider2D collider) {
		foreach (Collider2D hit in Physics2D.OverlapPointAll (position)) {
			if (hit == collider) {
				return true;
			}
		}
		return false;
	}
}
