using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// Own cross-promotion banners and interstitials, skipping apps already installed and falling back
/// to AdMob.
/// </summary>
public class CrossPromotion : MonoBehaviour
{
    private static bool BannerShowed;
    private static bool InterstitialShowed;
    public static int bannerShownID;
    private static int BannerFirstTime;
    public static int linkNumber;
    private static ArrayList listOfGameAdsClicked;
    public static Sprite LoadedInst;
    public static Sprite LoadedBanner;
    public static int number;

    public static int totalInterstitialLinks;

    public static int totalBannerLinks;
    public static CrossPromotion cp;
    static bool status;
    public static ArrayList interstitialPackages;
    public static ArrayList interstitalLinks;

    public static ArrayList bannerPackages;
    public static ArrayList bannerLinks;
    void Awake()
    {

        // Survives scene loads; cp gives static access to this instance.
        DontDestroyOnLoad(this.gameObject);
        cp = this;



    }
    void Update()
    {
        // The back key closes an open custom interstitial; the short delay lets the key event
        // finish first.
        if (Input.GetKeyDown(KeyCode.Escape) && InterstitialShowing())
        {

            Invoke("CancelInterstitial", 0.5f);

        }
    }



    public void RequestInterstitial()
    {
        Debug.Log("Problem is here " + totalInterstitialLinks + "  " + linkNumber);
        if (totalInterstitialLinks > 0)
        {
            // Once every link has been used, it wraps only when "Repeat" is "true"; otherwise it
            // disables interstitials by zeroing the count.
            if (linkNumber == totalInterstitialLinks && totalInterstitialLinks > 0)
            {
                if (PlayerPrefs.GetString("Repeat") == "true")
                {
                    Debug.Log("Repeat is On");
                    linkNumber = 0;
                }
                else
                {
                    Debug.Log("Repeat is offf");
                    totalInterstitialLinks = 0;
                    return;
                }


            }
            else if (totalInterstitialLinks == 0)
            {
                return;
            }




            if (totalInterstitialLinks > 0)
            {

                // An installed app is removed from the list, and UpdateIntList calls this method
                // again for the item that takes its index.
                if (IsAppInstalled(interstitialPackages[linkNumber].ToString()))
                {
                    Debug.Log("if : " + linkNumber);
                    UpdateIntList(linkNumber);
                }
                else
                {
                    Debug.Log("Interstitial : " + linkNumber);
                    LoadingInterstitial();

                }


            }



        }

    }


    private void LoadingInterstitial()
    {

        LoadedInst = null;
        Debug.Log("Interstitial Loaded " + linkNumber + "   " + interstitalLinks.Count);


        // Entries in interstitalLinks are already sprites, so loading is just picking the current
        // one.
        if (linkNumber < interstitalLinks.Count)
        {
            LoadedInst = (Sprite)interstitalLinks[linkNumber];

        }




    }

    public bool InterstitialIsLoaded()
    {
        if (LoadedInst != null)
        {



            return true;
        }



        return false;
    }

    public void ShowInterstitial()
    {



        // With "CPF" on, custom ads come first and AdMob is the fallback; with it off, AdMob comes
        // first.
        if (PlayerPrefs.GetString("CPF") == "true")
        {
            if (InterstitialIsLoaded())
            {
                ShowCustomInterstitial();

            }
            else
            {
                Debug.Log("ShowInterstitial No Interstitial Found");

                RequestInterstitial();

                if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && !AppControllerAds.isAdmobIntLoading)
                {
                    GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
                }
                else
                {

                    GoogleMobileAdsDemoScript.adMob.RequestInterstitial();
                }


            }


        }

        else if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && !AppControllerAds.isAdmobIntLoading)
        {
            GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
        }
        else
        {

            GoogleMobileAdsDemoScript.adMob.RequestInterstitial();

            ShowCustomInterstitial();

        }
    }

    void ShowCustomInterstitial()
    {
        Debug.Log("Problem is here");
        try
        {



            if (InterstitialIsLoaded())
            {
                Debug.Log("Custom InterstitialLog: market://details?id=" + interstitialPackages[linkNumber].ToString() + "    " + linkNumber);

                // Mutes every audio source while the interstitial covers the screen; closing or
                // clicking it restores volume 1.
                AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

                foreach (AudioSource audioS in allAudioSources)
                {
                    audioS.volume = 0;
                }
                InterstitialShowed = true;
                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();
                HideBanner();
                // Child 2 holds the interstitial image and child 1 the banner.
                transform.GetChild(2).gameObject.SetActive(true);

                transform.GetChild(2).gameObject.GetComponent<Image>().overrideSprite = LoadedInst;

                // Cleared so the same sprite counts as not loaded until it is requested again.
                LoadedInst = null;



            }


        }
        catch (System.Exception e)
        {
            Debug.Log("Error " + e);
        }

    }


    public bool InterstitialShowing()
    {
        return InterstitialShowed;
    }



    public void ClickInterstitial()
    {
        LoadedInst = null;

        Application.OpenURL("market://details?id=" + interstitialPackages[linkNumber].ToString());

        AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.volume = 1;
        }
        Camera.main.GetComponent<AudioListener>().enabled = true;



        InterstitialShowed = false;

        // Moves to the next app so the same promotion is not repeated straight away.
        linkNumber++;

        if (AppControllerAds.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }


        RequestInterstitial();
        transform.GetChild(2).gameObject.SetActive(false);

    }

    public void CancelInterstitial()
    {
        Debug.Log("Interstitial Value CLicked " + linkNumber + "    " + interstitialPackages[linkNumber].ToString());


        linkNumber++;


        LoadedInst = null;

        Debug.Log("Problem is here " + linkNumber);

        AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.volume = 1;
        }


        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log("Interstial is canceled");
        }



        Camera.main.GetComponent<AudioListener>().enabled = true;



        InterstitialShowed = false;

        if (AppControllerAds.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }

        transform.GetChild(2).gameObject.SetActive(false);

        RequestInterstitial();
    }
    public void HideInterstitial()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }


    /// <summary>
    /// Starts at -1 so the first request moves it to index 0.
    /// </summary>
    static int bannerlinkNumber = -1;
    public void RequestBanner()
    {
        Debug.Log("Requesting Banner " + totalBannerLinks);


        // No custom banner is requested while an AdMob banner is showing.
        if (totalBannerLinks > 0 && !AppControllerAds.isAdMobBannerShowing)
        {
            bannerlinkNumber++;
            if (bannerlinkNumber >= totalBannerLinks && totalBannerLinks > 0)
            {
                bannerlinkNumber = 0;
            }
            else if (totalBannerLinks == 0)
            {
                return;
            }



            // The loop always breaks on its first pass, so only the current index is handled.
            for (int i = bannerlinkNumber; i < totalBannerLinks; i++)
            {
                if (IsAppInstalled(bannerPackages[i].ToString()))
                {
                    UpdateBannerList(i);
                    break;
                }
                else
                {
                    StartCoroutine(bannerImageLoading(bannerLinks[i].ToString()));
                    break;
                }
            }
        }
    }

    IEnumerator bannerImageLoading(string url)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the banner unloaded instead of showing an error image.
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        www.Dispose();
        LoadedBanner = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log("Banner : " + texture.width);
        }
        // Only the first image to arrive is shown at once; later ones wait for the refresh timer
        // in ShowBanner.
        if (BannerFirstTime == 0)
        {
            BannerFirstTime = 1;
            if (!AppControllerAds.isAdMobBannerShowing && BannerIsLoaded())
            {
                ShowBanner();
            }

        }


    }

    public bool BannerIsLoaded()
    {
        if (LoadedBanner != null)
        {

            return true;

        }



        return false;
    }

    public void ShowBanner()
    {
        if (totalBannerLinks > 0)
        {




            Debug.Log("Banner Link: market://details?id=" + bannerPackages[bannerlinkNumber]);
            Debug.Log(" BSShownTime Time :" + bannerlinkNumber);

            transform.GetChild(1).gameObject.SetActive(false);
            CancelInvoke("ShowBanner");



            if (BannerIsLoaded())
            {

                BannerShowed = true;
                // Remembered apart from bannerlinkNumber, which RequestBanner moves ahead, so a
                // click opens the app on screen.
                bannerShownID = bannerlinkNumber;
                transform.GetChild(1).gameObject.GetComponent<Image>().sprite = LoadedBanner;
                LoadedBanner = null;
                if (!AppControllerAds.isAdMobBannerShowing)
                {
                    ShowBannerVisual();
                }

                // Re-shows after "BannerRefreshTime" seconds; int.Parse throws if that pref is
                // missing or not an integer.
                Invoke("ShowBanner", int.Parse(PlayerPrefs.GetString("BannerRefreshTime")));


            }
            else
            {
                BannerShowed = false;
            }
            // Starts loading the next banner so one is ready when the timer fires.
            RequestBanner();
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

    }


    void ShowBannerVisual()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }


    public bool BannerShowing()
    {
        return BannerShowed;
    }

    public void ClickBanner()
    {
        Debug.Log("BSClicked Time :" + bannerlinkNumber);
        Application.OpenURL("market://details?id=" + bannerPackages[bannerShownID].ToString());
    }
    public void HideBanner()
    {
        BannerShowed = false;
        CancelInvoke("ShowBanner");
        transform.GetChild(1).gameObject.SetActive(false);
    }




    /// <summary>
    /// Removes an installed app from both parallel lists so their indices stay matched.
    /// </summary>
    public void UpdateBannerList(int index)
    {
        bannerLinks.RemoveAt(index);
        bannerPackages.RemoveAt(index);

        totalBannerLinks = bannerLinks.Count;
        if (totalBannerLinks == 0)
        {
            CancelInvoke("ShowBanner");
            HideBanner();
        }


        // RequestBanner steps the index forward, so it is stepped back to reach the app that
        // moved into the removed slot.
        bannerlinkNumber--;
        RequestBanner();
        Debug.Log("Updating Banner list" + bannerLinks.Count);
    }

    public void UpdateIntList(int index)
    {
        interstitalLinks.RemoveAt(index);
        interstitialPackages.RemoveAt(index);
        totalInterstitialLinks = interstitalLinks.Count;


        RequestInterstitial();
        Debug.Log("Updating Banner list" + interstitalLinks.Count);

    }
    /// <summary>
    /// Asks the Android package manager for a launch intent; none, or an exception, counts as not
    /// installed.
    /// </summary>
    public static bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log(" ********LaunchOtherApp ");
        }


        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            Debug.Log("App Is Installed");
        }

        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }

        if (launchIntent == null)
            return false;
        return true;
    }
    public GameObject rateUsDB;
    public void ShowRateUsDB()
    {
        if (PlayerPrefs.GetInt("ShowRateUS") == 1)
        {
            if (PlayerPrefs.GetInt("Rated") == 0)
            {
                rateUsDB.SetActive(true);
            }
        }
    }
    public void CloseRateUsDB()
    {
        rateUsDB.SetActive(false);
    }
}
