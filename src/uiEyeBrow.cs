/*
 * Handles an eyebrow style button. When it is unlocked, it highlights its parent, clears the
 * previous highlight held in AppController.shine, and gives mysprTexture to girlPart's
 * newColoring. When it is locked and online, it shows an ad if one is loaded and sets unlock.
 * Offline, or when Utility.showNoNet is set, noNet appears.
 */
using UnityEngine;
using UnityEngine.UI;
public class uiEyeBrow : MonoBehaviour {
	public GameObject girlPart;
	public Texture2D mysprTexture;
    public GameObject noNet;
    public Image lockImage;
    bool unlock;

    // Update is called once per frame
    private void Update()
    {

        if (Utility.showNoNet && noNet.activeInHierarchy == false)
        {
            noNet.SetActive(true);
        }

        // After an ad has been requested, the lock clears on the next frame that lockImage is
        // still active. unlock is reset so this happens only once.
        if (lockImage.IsActive()&&unlock)
        {
            lockImage.enabled = false;
            unlock = false;
        }
    }
    public void changeColor () {
        if (!cross.isDb)
        {
            if (!lockImage.IsActive())
            {
                gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
                if (AppController.shine != null)
                {
                    AppController.shine.GetComponent<Image>().enabled = false;
                }
                AppController.shine = transform.parent.gameObject;
                girlPart.GetComponent<newColoring>().originalSpriteTexture = mysprTexture;
            }
            else
            {
                
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (CrossPromotion.cp.InterstitialIsLoaded() || GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().interstitial.IsLoaded())
                    {
                        unlock = true;
                        UtilityAds.ShowAds();
                    }
                }
                else
                {
                    noNet.SetActive(true);
                }
            }
        }
    }
}
