/*
 * Tests the menu-side scripts. These include the splash scripts that load scene 1 either at once
 * or after the fade panel's FadeIn, and the back key that opens an exit dialogue on the main menu
 * or fades to a set level elsewhere. Also covered: the music object that stays single across a
 * scene load, the icon that toggles music, the more-games link and its animation, and screenshot
 * sharing through an Android send intent. The last tests check the scripts that set the
 * interstitial flag, the reference-to-screen size conversions, and the mediation factories.
 * MakeFadePanel gives tests the fade Animator, whose FadeIn bool they read.
 */
using System.Linq;
using GoogleMobileAds.Mediation;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Splash, back key, music, more games, sharing, and the small scripts that set flags or scale.
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Returns the child Animator rather than the panel, since tests only read its FadeIn
    /// parameter.
    /// </summary>
    static Animator MakeFadePanel()
    {
        var fadePanel = Make("FadePanel", 0, 0);
        var fade = Make("Fade", 0, 0, parent: fadePanel).AddComponent<Animator>();
        Script<FadePanel>(fadePanel);
        return fade;
    }

    [Fact]
    public void SplashLoadsSceneOneAtOnceOrAfterTheFade()
    {
        // SplashScript loads build index 1 within its first frame.
        Script<SplashScript>(Make("Splash", 0, 0));
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        SceneManager.LoadScene(0);
        // splashGo instead sets FadeIn and waits. After 31 frames the active scene is still 0, and
        // two frames later it is 1.
        var fade = MakeFadePanel();
        Script<splashGo>(Make("Splash", 0, 0));
        Host.Frame();
        Assert.True(fade.GetBool("FadeIn"));
        Host.Frame(30);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Frame(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BackKeyOpensTheExitDialogueOnTheMenuAndFadesElsewhere()
    {
        var fade = MakeFadePanel();
        var exit = Make("Exit", 0, 0);
        exit.SetActive(false);
        var back = Script<escapeScript>(Make("Back", 0, 0), e => { e.isMainMenu = true; e.exitDialogue = exit; e.levelNum = 3; });
        // On the main menu, Escape shows the exit dialogue and leaves FadeIn false.
        Host.Frame();
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(exit.activeSelf);
        Assert.False(fade.GetBool("FadeIn"));

        // Off the main menu, the same key sets FadeIn, and within 33 frames scene levelNum, here
        // 3, is active.
        back.isMainMenu = false;
        Host.Key(KeyCode.Escape);
        Host.Frame(33);
        Assert.True(fade.GetBool("FadeIn"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OneMusicSourceSurvivesAndTheIconTogglesIt()
    {
        // Music starts off. A second mainMenuSound made after loading scene 2 is expected to go,
        // leaving the first Music object and exactly one script.
        AppController.isMusic = false;
        var music = Make("Music", 0, 0);
        var source = music.AddComponent<AudioSource>();
        Script<mainMenuSound>(music);
        SceneManager.LoadScene(2);
        var second = Make("Music", 0, 0);
        second.AddComponent<AudioSource>();
        Script<mainMenuSound>(second);
        Assert.Same(music, GameObject.Find("Music"));
        Assert.Single(Object.FindObjectsOfType(typeof(mainMenuSound)));

        Sprite on = SpriteOf(new Texture2D(1, 1)), off = SpriteOf(new Texture2D(1, 1));
        var icon = Make("Icon", 2, 2, 1, 1);
        icon.GetComponent<SpriteRenderer>().sprite = on;
        // The source is playing while isMusic is false. After 7 frames the icon still shows on; on
        // the eighth it shows off and the source has stopped.
        source.Play();
        Script<soundOnOff>(icon, s => { s.on = on; s.off = off; });
        Host.Frame(7);
        Assert.Same(on, icon.GetComponent<SpriteRenderer>().sprite);
        Host.Frame();
        Assert.Same(off, icon.GetComponent<SpriteRenderer>().sprite);
        Assert.False(source.isPlaying);

        // Each tap flips AppController.isMusic, plays or stops the source, and swaps the icon
        // sprite to match.
        Tap(2, 2);
        Assert.True(AppController.isMusic);
        Assert.True(source.isPlaying);
        Assert.Same(on, icon.GetComponent<SpriteRenderer>().sprite);
        Tap(2, 2);
        Assert.False(source.isPlaying);
        Assert.Same(off, icon.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void MoreGamesOpensTheLinkAndRestartsItsAnimation()
    {
        var button = Make("More", 1, 1, 1, 1);
        var animator = button.AddComponent<Animator>();
        // A tap opens moreGameLink with Link appended, as one URL.
        Script<MoreGames>(button, m => { m.moreGameLink = "market://search?q=pub:"; m.Link = "Studio"; m.isCollider = true; });
        Tap(1, 1);
        Assert.Equal(new[] { "market://search?q=pub:Studio" }, Application.openedURLs);

        // The moregameAnim event keeps the animator disabled for 235 frames and enables it again
        // within 10 more.
        button.SendMessage("moregameAnim");
        Host.Frame(235);
        Assert.False(animator.enabled);
        Host.Frame(10);
        Assert.True(animator.enabled);
    }

    [Fact]
    public void ShareHidesCapturesSendsTheIntentAndRestoresWhenFocusReturns()
    {
        var hide = Make("Hide", 0, 0);
        var show = Make("Show", 0, 0);
        show.SetActive(false);
        var click = new AudioClip();
        var audio = Make("Audio", 0, 0).AddComponent<AudioSource>();
        var button = Make("Share", 1, 1, 1, 1);
        Script<ShareScript>(button, s =>
        {
            s.ContentToHide = new[] { hide };
            s.ContentToShow = new[] { show };
            s.audioSource = audio;
            s.cameraClick = click;
            s.MessageToShow = "My new look";
            s.LinkToShare = "https://example.org/game";
        });
        // A tap hides ContentToHide and shows ContentToShow. It captures screenshot.png and plays
        // the camera click once.
        Tap(1, 1);
        Assert.False(hide.activeSelf);
        Assert.True(show.activeSelf);
        Assert.Equal(new[] { "screenshot.png" }, ScreenCapture.captures);
        Assert.Equal(new[] { click }, audio.oneShots);

        // Within 10 frames one chooser activity starts. It wraps a SEND intent of type image/jpeg
        // whose text is the message, a blank line and the link, and whose stream is a URI ending
        // in the screenshot file name.
        Host.Frame(10);
        var chooser = Assert.Single(AndroidJavaObject.startedActivities);
        var intent = (AndroidJavaObject)chooser.extras["android.intent.extra.INTENT"];
        Assert.Equal("android.intent.action.SEND", intent.action);
        Assert.Equal("image/jpeg", intent.type);
        Assert.Equal("My new look\n\nhttps://example.org/game", intent.extras["android.intent.extra.TEXT"]);
        Assert.EndsWith("/screenshot.png", ((AndroidJavaObject)intent.extras["android.intent.extra.STREAM"]).data);

        // A second tap while a share is pending captures nothing and starts no activity. The
        // hidden content comes back, and the shown content goes, only after
        // OnApplicationFocus(true) and a frame.
        Tap(1, 1);
        Host.Frame(40);
        Assert.Single(ScreenCapture.captures);
        Assert.False(hide.activeSelf);
        button.SendMessage("OnApplicationFocus", true);
        Host.Frame();
        Assert.True(hide.activeSelf);
        Assert.False(show.activeSelf);
        Assert.Single(AndroidJavaObject.startedActivities);
    }

    [Fact]
    public void InterstitialFlagFollowsEnabling()
    {
        var flag = Make("Flag", 0, 0);
        // InterStitialOnOffScript sets AppController.isInterStitial while enabled and clears it
        // when disabled. InterstitialIsEnabled sets it again, and deactivating the object clears
        // it.
        var script = Script<InterStitialOnOffScript>(flag);
        Assert.True(AppController.isInterStitial);
        script.enabled = false;
        Assert.False(AppController.isInterStitial);
        Script<InterstitialIsEnabled>(flag);
        Assert.True(AppController.isInterStitial);
        flag.SetActive(false);
        Assert.False(AppController.isInterStitial);
    }

    [Fact]
    public void EnableAnimEventShowsTheButtons()
    {
        var buttons = Make("Buttons", 0, 0);
        buttons.SetActive(false);
        var anim = Make("Anim", 0, 0);
        // The EnableAnim animation event activates the Btns object.
        Script<nextAnim>(anim, n => n.Btns = buttons);
        anim.SendMessage("EnableAnim");
        Assert.True(buttons.activeSelf);
    }

    [Fact]
    public void ReferenceLayoutMapsToTheScreenAndBack()
    {
        // On a 1080x1920 screen, getMWidth and getMHeight scale by 1.5 (360 to 540, 640 to 960),
        // and getRWidth and getRHeight divide back.
        Screen.width = 1080;
        Screen.height = 1920;
        Assert.Equal(540f, AppController.getMWidth(360), 3);
        Assert.Equal(960f, AppController.getMHeight(640), 3);
        Assert.Equal(360f, AppController.getRWidth(540), 3);
        Assert.Equal(640f, AppController.getRHeight(960), 3);
    }

    [Fact]
    public void MediationFactoriesReturnTheAndroidClients()
    {
        // Each factory is expected to return the same Instance as the matching Android mediation
        // client.
        Assert.Same(GoogleMobileAds.Android.Mediation.AppLovin.AppLovinClient.Instance, AppLovinClientFactory.AppLovinInstance());
        Assert.Same(GoogleMobileAds.Android.Mediation.InMobi.InMobiClient.Instance, InMobiClientFactory.InMobiInstance());
        Assert.Same(GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance, UnityAdsClientFactory.UnityAdsInstance());
    }
}
