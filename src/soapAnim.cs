using UnityEngine;

public class soapAnim : MonoBehaviour {
	public static bool isSoapFirstanim;
	public GameObject soap;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Shows the draggable soap, hides this object and sets the static flag.
	/// </summary>
	void AvtiveDragAbleSoap () {
		soap.SetActive (true);
		gameObject.SetActive (false);
		isSoapFirstanim = true;
	}
	void StopAnim () {
		GetComponent<Animator> ().enabled = false;
	}
}
