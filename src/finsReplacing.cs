/*
 * Swaps the Anima2D sprite mesh on one fin with ChangeFin, or on both fins with PairChange, while
 * cross.isDb is false. If the lock image is active, a tap instead sets unlock and shows an ad,
 * provided the device is online and an interstitial from either source is loaded; Update then
 * hides the lock on its next pass. Offline, the tap opens the no-network dialog.
 */
using UnityEngine;
using Anima2D;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class finsReplacing : MonoBehaviour {

	// Use this for initialization
	public SpriteMesh finTochange,finTochangeRight;
	public GameObject fin,rightFinchnage,NoNetDb;
	public Image myImage;
	bool unlock=false;
	void Update(){
		// Opens the no-network dialog whenever the shared flag asks, unless it is already showing.
		if (Utility.showNoNet && !NoNetDb.activeInHierarchy) {
			NoNetDb.SetActive (true);
		}

		if (myImage.IsActive () &&unlock) {
			myImage.enabled = false;
			unlock = false;
		}
	}

	public void ChangeFin(){
		if(!cross.isDb){
		if (!myImage.IsActive ()) {
			fin.GetComponent<SpriteMeshInstance> ().spriteMesh = finTochange;
		} else {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				if(CrossPromotion.cp.InterstitialIsLoaded()  || GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().interstitial.IsLoaded()){
					unlock = true;
					UtilityAds.ShowAds ();
				}
			}else{
				NoNetDb.SetActive (true);
			}

		}
		}
	}
	public void PairChange()
	{
		if(!cross.isDb){
		if (!myImage.IsActive ()) {
			fin.GetComponent<SpriteMeshInstance> ().spriteMesh = finTochange;
			rightFinchnage.GetComponent<SpriteMeshInstance> ().spriteMesh = finTochangeRight;
		} else {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				if(CrossPromotion.cp.InterstitialIsLoaded()  || GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().interstitial.IsLoaded()){
					unlock = true;
					UtilityAds.ShowAds ();
				}
			}else{
				NoNetDb.SetActive (true);
			}
		}
		}
	}
}
