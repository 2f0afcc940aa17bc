/*
 * Drives the cross-promotion and AdMob scripts through a scene built in the constructor: a music
 * source, an AdMob object and a holder with a rate child and an inactive banner and interstitial,
 * each carrying an Image. The promotion statics are set again for every test, since xUnit makes a
 * new instance per test, so each test starts from the same two interstitials and two banners in
 * the same order. Tests call the public request, show, click and cancel methods and advance frames
 * through Host. They then read the opened URLs, the Image sprites, the music volume and the AdMob
 * object's show counts.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Own promotion interstitials and banners, the rate-us dialog and AdMob.
/// </summary>
public class AdsTests : SceneTest
{
    /// <summary>
    /// Two separate textures make two distinct sprites, so Assert.Same can tell which promotion is
    /// on screen.
    /// </summary>
    readonly Sprite promoA = SpriteOf(new Texture2D(4, 4)), promoB = SpriteOf(new Texture2D(4, 4));
    readonly GameObject banner, interstitial;
    readonly AudioSource music;
    readonly CrossPromotion promotion;

    public AdsTests()
    {
        Camera.main.gameObject.AddComponent<AudioListener>();
        music = Make("Music", 0, 0).AddComponent<AudioSource>();
        Script<GoogleMobileAdsDemoScript>(Make("AdMob", 0, 0));
        var holder = Make("CrossPromotion", 0, 0);
        Make("Rate", 0, 0, parent: holder);
        banner = Make("Banner", 0, 0, parent: holder);
        interstitial = Make("Interstitial", 0, 0, parent: holder);
        banner.AddComponent<Image>();
        interstitial.AddComponent<Image>();
        banner.SetActive(false);
        interstitial.SetActive(false);
        promotion = Script<CrossPromotion>(holder);
        // Packages pair with links by index: the first package goes with promoA, which is why a
        // click on promoA is expected to open com.studio.a.
        CrossPromotion.interstitialPackages = new ArrayList { "com.studio.a", "com.studio.b" };
        CrossPromotion.interstitalLinks = new ArrayList { promoA, promoB };
        CrossPromotion.totalInterstitialLinks = 2;
        CrossPromotion.bannerPackages = new ArrayList { "com.studio.a", "com.studio.b" };
        // File URLs under the test output's data folder, which the WWW stub reads from disk;
        // banner-a is expected to decode to 2x1 with a red bottom-left pixel.
        CrossPromotion.bannerLinks = new ArrayList { DataUrl("banner-a.png"), DataUrl("banner-b.png") };
        CrossPromotion.totalBannerLinks = 2;
        // The banner test expects the second banner after 64 frames, which is two seconds at the
        // stub's 1/32 s step.
        PlayerPrefs.SetString("BannerRefreshTime", "2");
    }

    static string DataUrl(string file) => new Uri(Path.Combine(AppContext.BaseDirectory, "data", file)).AbsoluteUri;

    /// <summary>
    /// Null whenever the interstitial object is inactive, so a closed ad reads as null even if its
    /// Image still holds a sprite.
    /// </summary>
    Sprite Shown => interstitial.activeSelf ? interstitial.GetComponent<Image>().overrideSprite : null;

    [Fact]
    public void OwnInterstitialShowsMutesAndMovesOnAfterClickOrBackKey()
    {
        // With CPF set to true, the own interstitial is expected to show in place of AdMob's,
        // which stays unshown.
        PlayerPrefs.SetString("CPF", "true");
        promotion.RequestInterstitial();
        promotion.ShowInterstitial();
        Assert.Same(promoA, Shown);
        Assert.Equal(0, music.volume);
        Assert.Equal(0, GoogleMobileAdsDemoScript.adMob.interstitial.timesShown);

        promotion.ClickInterstitial();
        Assert.Equal(new[] { "market://details?id=com.studio.a" }, Application.openedURLs);
        Assert.Null(Shown);
        Assert.Equal(1, music.volume);

        promotion.ShowInterstitial();
        Assert.Same(promoB, Shown);
        // The back key is pressed and 17 frames pass before the ad is expected to be gone; unlike
        // a click, it opens no store page.
        Host.Key(KeyCode.Escape);
        Host.Frame(17);
        Assert.Null(Shown);
        Assert.Equal(1, music.volume);
        Assert.Single(Application.openedURLs);
    }

    [Theory]
    [InlineData("true")]
    [InlineData("false")]
    public void PastTheLastPromotionRepeatWrapsOrStops(string repeat)
    {
        PlayerPrefs.SetString("Repeat", repeat);
        PlayerPrefs.SetString("CPF", "true");
        // Starts at the last of the two promotions, so request then cancel steps past the end:
        // "true" is expected to wrap to promoA and keep both links, while "false" leaves nothing
        // loaded and a total of 0.
        CrossPromotion.linkNumber = 1;
        promotion.RequestInterstitial();
        promotion.CancelInterstitial();
        Assert.Equal(repeat == "true", promotion.InterstitialIsLoaded());
        Assert.Equal(repeat == "true" ? 2 : 0, CrossPromotion.totalInterstitialLinks);
        promotion.ShowInterstitial();
        Assert.Equal(repeat == "true" ? promoA : null, Shown);
    }

    [Fact]
    public void InstalledAppsAreSkippedForInterstitialsAndBanners()
    {
        // Marks the first package as installed; both the interstitial and the banner are expected
        // to skip it, and it is expected to be dropped from bannerPackages.
        AndroidJavaObject.installedPackages.Add("com.studio.a");
        PlayerPrefs.SetString("CPF", "true");
        promotion.RequestInterstitial();
        promotion.ShowInterstitial();
        Assert.Same(promoB, Shown);

        promotion.RequestBanner();
        Host.Frame();
        promotion.ClickBanner();
        Assert.Equal("market://details?id=com.studio.b", Application.openedURLs[^1]);
        Assert.Equal(new ArrayList { "com.studio.b" }, CrossPromotion.bannerPackages);
    }

    [Fact]
    public void CpfChoosesOwnAdsOrAdMobFirst()
    {
        var adMob = GoogleMobileAdsDemoScript.adMob;
        var first = adMob.interstitial;
        promotion.RequestInterstitial();
        promotion.ShowInterstitial();
        Assert.Equal(1, first.timesShown);
        Assert.Null(Shown);

        AppControllerAds.isAdmobIntLoading = true;
        promotion.ShowInterstitial();
        Assert.Same(promoA, Shown);
        promotion.CancelInterstitial();

        PlayerPrefs.SetString("CPF", "true");
        // Clearing the loaded own interstitial leaves CPF nothing of its own, so AdMob's newer
        // interstitial is expected to show.
        CrossPromotion.LoadedInst = null;
        var second = adMob.interstitial;
        promotion.ShowInterstitial();
        Assert.Equal(1, second.timesShown);
        Assert.Null(Shown);
    }

    [Fact]
    public void BannerLoadsTheImageShowsRefreshesAndHides()
    {
        promotion.RequestBanner();
        // One frame is enough because the WWW stub has read the whole file in its constructor.
        Host.Frame();
        Assert.True(banner.activeSelf);
        var texture = banner.GetComponent<Image>().sprite.texture;
        Assert.Equal((2, 1), (texture.width, texture.height));
        Assert.Equal(new Color(1, 0, 0, 1), texture.GetPixel(0, 0));
        promotion.ClickBanner();
        Assert.Equal("market://details?id=com.studio.a", Application.openedURLs[^1]);

        Host.Frame(64);
        texture = banner.GetComponent<Image>().sprite.texture;
        Assert.Equal(new Color(1, 1, 1, 1), texture.GetPixel(0, 0));
        Assert.Equal(new Color(0, 1, 0, 1), texture.GetPixel(0, 1));
        promotion.ClickBanner();
        Assert.Equal("market://details?id=com.studio.b", Application.openedURLs[^1]);

        promotion.HideBanner();
        // 100 frames is more than three refresh spans, so this checks that a hidden banner is not
        // brought back by a refresh.
        Host.Frame(100);
        Assert.False(banner.activeSelf);
    }

    [Fact]
    public void RateUsOpensOnlyWhenAskedForAndNotRated()
    {
        var rate = Make("RateUs", 0, 0);
        rate.SetActive(false);
        promotion.rateUsDB = rate;
        // Only Rated 0 together with ShowRateUS 1 is expected to open the dialog; either other
        // setting keeps it closed.
        PlayerPrefs.SetInt("Rated", 1);
        PlayerPrefs.SetInt("ShowRateUS", 1);
        promotion.ShowRateUsDB();
        Assert.False(rate.activeSelf);
        PlayerPrefs.SetInt("Rated", 0);
        PlayerPrefs.SetInt("ShowRateUS", 0);
        promotion.ShowRateUsDB();
        Assert.False(rate.activeSelf);
        PlayerPrefs.SetInt("ShowRateUS", 1);
        promotion.ShowRateUsDB();
        Assert.True(rate.activeSelf);
        promotion.CloseRateUsDB();
        Assert.False(rate.activeSelf);
    }

    [Fact]
    public void AdMobShowsRequestsAgainAndItsBannerComesBackAfterTheOwnInterstitial()
    {
        var adMob = GoogleMobileAdsDemoScript.adMob;
        var first = adMob.interstitial;
        Assert.True(first.IsLoaded());
        Assert.False(AppControllerAds.isAdmobIntLoading);

        // A show is expected to use up the loaded AdMob interstitial and request a fresh one that
        // is loaded at once.
        UtilityAds.ShowAds();
        Assert.Equal(1, first.timesShown);
        Assert.NotSame(first, adMob.interstitial);
        Assert.True(adMob.interstitial.IsLoaded());

        promotion.RequestBanner();
        Host.Frame(2);
        Assert.True(promotion.BannerIsLoaded());
        adMob.ShowAdmobBanner();
        PlayerPrefs.SetString("CPF", "true");
        promotion.RequestInterstitial();
        // Both ways of closing are checked in turn: the AdMob banner is expected to hide while the
        // own interstitial shows and come back afterwards, and the own banner stays hidden
        // throughout.
        foreach (var close in new Action[] { promotion.CancelInterstitial, promotion.ClickInterstitial })
        {
            promotion.ShowInterstitial();
            Assert.False(adMob.bannerView.shown);
            Assert.False(banner.activeSelf);
            close();
            Assert.True(adMob.bannerView.shown);
            Assert.True(AppControllerAds.isAdMobBannerShowing);
            Assert.False(banner.activeSelf);
        }
    }
}
