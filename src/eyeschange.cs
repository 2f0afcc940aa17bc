/*
 * Applies an eye lens or dress option from a button, or unlocks a locked one through an ad. While
 * the lock image is active, ChangeLense needs the network and a loaded interstitial from either
 * source before it sets unlock and shows an ad; Update then hides the lock on its next pass. When
 * unlocked, it lights the parent button, moves AppController.shine to it, and puts eyespr on both
 * eyes at full white.
 */
using UnityEngine;
using UnityEngine.UI;
public class eyeschange : MonoBehaviour {

	// Use this for initialization
	public GameObject Leye;
	public GameObject Reye,particles;
	public Sprite eyespr;
	public GameObject[] ui,particlesArr;
    public int mynum;
	public bool isEyes;
    public bool isdress;
	public Image lockimage;
	public GameObject noInternetDb;
    bool unlock=false;

	void Update () {
		if(Utility.showNoNet && !noInternetDb.activeInHierarchy ){
			noInternetDb.SetActive (true);
		}

		// Fires on the first frame after an ad is requested while the lock still shows, and also
		// resets Utility.AdMobShowed.
		if (lockimage.IsActive () &&unlock) {
			lockimage.enabled = false;
            Utility.AdMobShowed = false;
            unlock = false;
		}

	}
	public void ChangeLense(){
		if(!cross.isDb){
		if (!lockimage.IsActive ()) {
				if(isEyes){
					particles.SetActive (true);
				}
			if(isdress){

				for(int a=0;a<particlesArr.Length;a++){
					particlesArr [a].SetActive (false);
				}
				// Dress mode turns every particle effect off, then shows only the one at mynum.
				particlesArr [mynum].SetActive (true);
			}
			transform.parent.gameObject.GetComponent<Image> ().enabled = true;
			if (AppController.shine != null) {
				AppController.shine.GetComponent<Image> ().enabled = false;
			}
			AppController.shine = transform.parent.gameObject;
			Leye.GetComponent<SpriteRenderer> ().sprite = eyespr;
			Reye.GetComponent<SpriteRenderer> ().sprite = eyespr;
			Leye.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			Reye.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
        } else {
			    if (Application.internetReachability != NetworkReachability.NotReachable){
              if(CrossPromotion.cp.InterstitialIsLoaded() || GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().interstitial.IsLoaded()){
					unlock = true;
					UtilityAds.ShowAds ();
				}
					
				}else{
					noInternetDb.SetActive (true);
				}



			}
		}
	}
	public void ChangeUI(){
		for (int a = 0; a < ui.Length; a++) {
			ui [a].SetActive (false);
		}
		ui [mynum].SetActive (true);
	}

}
