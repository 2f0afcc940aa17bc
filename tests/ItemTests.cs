/*
 * Tests the item scripts that dress the character. Unlocked lens, fin and brow buttons apply at
 * once. Locked ones show an interstitial and then drop their lock, or open the no-internet dialog
 * when offline. Further tests cover the cross that closes dialogs and clears their flags, the
 * blush and its brush animation, and the page-snapping scroll whose current page decides which UI
 * objects are active. The constructor builds the shared pieces: a hidden no-net object, the ad
 * script whose interstitial counts its shows, and a cross-promotion holder. Button and Lens build
 * the frame, button and lock hierarchy and wire an eyeschange onto it, so tests can read the frame
 * highlight and the lock image afterwards.
 */
using Anima2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Locked and unlocked items, dialogs, blush, fins and the page-driven selection UI.
/// </summary>
public class ItemTests : SceneTest
{
    /// <summary>
    /// Hidden dialog handed to each item script as its no-internet dialog. Tests read activeSelf to
    /// see whether an offline locked item opened it, and re-hide it between checks.
    /// </summary>
    readonly GameObject noNet;

    /// <summary>
    /// xUnit makes a new instance per test, so every test starts with this dialog hidden, a fresh
    /// ad script reachable through GoogleMobileAdsDemoScript.adMob, and a CrossPromotion on a
    /// holder whose three children each carry an Image.
    /// </summary>
    public ItemTests()
    {
        noNet = Make("NoNet", 0, 0);
        noNet.SetActive(false);
        Script<GoogleMobileAdsDemoScript>(Make("AdMob", 0, 0));
        var holder = Make("CrossPromotion", 0, 0);
        for (int i = 0; i < 3; i++) Make("Child", 0, 0, parent: holder).AddComponent<Image>();
        Script<CrossPromotion>(holder);
    }

    /// <summary>A button under a frame whose Image is the highlight, with its lock image shown or not.</summary>
    static (GameObject button, Image frame, Image lockImage) Button(bool locked)
    {
        var frame = Make("Frame", 0, 0);
        var button = Make("Button", 0, 0, parent: frame);
        var lockImage = Make("Lock", 0, 0, parent: button).AddComponent<Image>();
        // The lock Image is shown only for a locked item. Tests later read lockImage.enabled to
        // see whether watching the ad cleared it.
        lockImage.enabled = locked;
        var image = frame.AddComponent<Image>();
        // The frame's highlight starts off, so an enabled frame Image after a change shows the
        // item became the selected one.
        image.enabled = false;
        return (button, image, lockImage);
    }

    /// <summary>
    /// Puts an eyeschange on a fresh button so ChangeLense targets both eye objects with the given
    /// lens sprite. The particles start hidden, so their becoming active marks a change that was
    /// applied.
    /// </summary>
    eyeschange Lens(bool locked, GameObject left, GameObject right, Sprite lens)
    {
        var (button, _, lockImage) = Button(locked);
        var particles = Make("Particles", 0, 0);
        particles.SetActive(false);
        return Script<eyeschange>(button, e =>
        {
            e.Leye = left;
            e.Reye = right;
            e.eyespr = lens;
            e.isEyes = true;
            e.particles = particles;
            e.lockimage = lockImage;
            e.noInternetDb = noNet;
        });
    }

    [Fact]
    public void UnlockedItemsApplyAndLockedOnesShowAnAdThenUnlock()
    {
        GameObject left = Make("LeftEye", -1, 0, 1, 1), right = Make("RightEye", 1, 0, 1, 1);
        var blue = SpriteOf(new Texture2D(1, 1));
        var lens = Lens(false, left, right, blue);
        var previous = Make("Previous", 0, 0).AddComponent<Image>();
        // AppController.shine holds the previously highlighted object. Applying the unlocked lens
        // is expected to switch its Image off while enabling this button's frame Image.
        AppController.shine = previous.gameObject;
        lens.ChangeLense();
        Assert.Same(blue, left.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(blue, right.GetComponent<SpriteRenderer>().sprite);
        Assert.True(lens.particles.activeSelf);
        Assert.True(lens.transform.parent.GetComponent<Image>().enabled);
        Assert.False(previous.enabled);

        var green = SpriteOf(new Texture2D(1, 1));
        var locked = Lens(true, left, right, green);
        // The interstitial counts its shows. One show with the eyes still blue means a locked item
        // plays the ad instead of applying the lens.
        var ad = GoogleMobileAdsDemoScript.adMob.interstitial;
        locked.ChangeLense();
        Assert.Equal(1, ad.timesShown);
        Assert.Same(blue, left.GetComponent<SpriteRenderer>().sprite);
        // One frame after the ad, the lock image is expected off. A second ChangeLense then
        // applies the green lens like an unlocked item.
        Host.Frame();
        Assert.False(locked.lockimage.enabled);
        locked.ChangeLense();
        Assert.Same(green, right.GetComponent<SpriteRenderer>().sprite);

        var fin = Make("Fin", 0, 0).AddComponent<SpriteMeshInstance>();
        var rightFin = Make("RightFin", 0, 0).AddComponent<SpriteMeshInstance>();
        SpriteMesh newFin = new SpriteMesh(), newRightFin = new SpriteMesh();
        var (finButton, _, finLock) = Button(false);
        var fins = Script<finsReplacing>(finButton, f =>
        {
            f.fin = fin.gameObject;
            f.rightFinchnage = rightFin.gameObject;
            f.finTochange = newFin;
            f.finTochangeRight = newRightFin;
            f.myImage = finLock;
            f.NoNetDb = noNet;
        });
        // ChangeFin replaces only the main fin's mesh, and the right fin stays null. Only
        // PairChange sets the right fin.
        fins.ChangeFin();
        Assert.Same(newFin, fin.spriteMesh);
        Assert.Null(rightFin.spriteMesh);
        fins.PairChange();
        Assert.Same(newRightFin, rightFin.spriteMesh);
    }

    [Fact]
    public void LockedItemOfflineOpensTheNoInternetDialogAndChangesNothing()
    {
        // With no network, a locked lens opens the no-net dialog without showing an ad or setting
        // the eye sprite. Its lock image is still on a frame later.
        Application.internetReachability = NetworkReachability.NotReachable;
        var eye = Make("Eye", 0, 0, 1, 1);
        var lens = Lens(true, eye, eye, SpriteOf(new Texture2D(1, 1)));
        lens.ChangeLense();
        Assert.True(noNet.activeSelf);
        Assert.Null(eye.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, GoogleMobileAdsDemoScript.adMob.interstitial.timesShown);
        Host.Frame();
        Assert.True(lens.lockimage.enabled);

        // The same rule is checked for the eyebrow colour button: the brow's newColoring keeps a
        // null originalSpriteTexture.
        var (button, _, lockImage) = Button(true);
        var brow = Make("Brow", 0, 0);
        brow.SetActive(false);
        var part = brow.AddComponent<newColoring>();
        var brown = new Texture2D(1, 1);
        var colour = Script<uiEyeBrow>(button, u => { u.girlPart = part.gameObject; u.mysprTexture = brown; u.lockImage = lockImage; u.noNet = noNet; });
        // The dialog is hidden again so the next assertion proves that changeColor opened it, not
        // the earlier lens.
        noNet.SetActive(false);
        colour.changeColor();
        Assert.True(noNet.activeSelf);
        Assert.Null(part.originalSpriteTexture);
    }

    [Fact]
    public void CrossClearsTheDialogFlags()
    {
        var dialog = Make("Dialog", 0, 0);
        dialog.SetActive(false);
        // The cross is a child of the dialog. Activating the dialog is expected to set cross.isDb.
        // Tapping the cross at (2, 3) then hides the dialog and clears isDb and both Utility flags
        // set just before.
        Script<cross>(Make("Cross", 2, 3, 0.5f, 0.5f, dialog));
        Utility.showNoNet = true;
        Utility.isRewardAd = true;
        dialog.SetActive(true);
        Assert.True(cross.isDb);
        Tap(2, 3);
        Assert.False(cross.isDb);
        Assert.False(dialog.activeSelf);
        Assert.False(Utility.showNoNet);
        Assert.False(Utility.isRewardAd);
    }

    [Fact]
    public void TapsAreIgnoredWhileADialogIsOpen()
    {
        // While cross.isDb is true, each of these is expected to do nothing: an unlocked lens, a
        // selection button and a tap on the blush. The eye sprite stays null, the scroller stays
        // hidden, the blush UI stays closed and its collider stays enabled.
        cross.isDb = true;
        var eye = Make("Eye", 0, 0, 1, 1);
        Lens(false, eye, eye, SpriteOf(new Texture2D(1, 1))).ChangeLense();
        Assert.Null(eye.GetComponent<SpriteRenderer>().sprite);

        var scroller = Make("Scroller", 0, 0);
        scroller.SetActive(false);
        var uiSprite = Make("UiSprite", 0, 0).AddComponent<Image>();
        uiSprite.enabled = false;
        Script<SelectionBtns>(Make("Select", 0, 0), s => { s.scrollers = new[] { scroller }; s.uiSprite = uiSprite; }).enableMyScroller();
        Assert.False(scroller.activeSelf);

        var myUi = Make("MyUi", 0, 0);
        myUi.SetActive(false);
        var blush = Make("Blush", 1, 1, 1, 1);
        Script<blushOnSelection>(blush, b => b.MyUi = myUi);
        Tap(1, 1);
        Assert.False(myUi.activeSelf);
        Assert.True(blush.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void BlushStartsItsBrushOnceAndTheEventParksIt()
    {
        GameObject eyeUi = Make("EyeUi", 0, 0), otherUi = Make("OtherUi", 0, 0), myUi = Make("MyUi", 0, 0), otherBrush = Make("OtherBrush", 0, 0), otherBrushAnim = Make("OtherBrushAnim", 0, 0);
        myUi.SetActive(false);
        otherBrushAnim.SetActive(false);
        var otherBase = Make("OtherBase", -2, 1, 1, 1);
        // The other base's collider starts disabled, so the animation-end event can be seen
        // turning it back on.
        otherBase.GetComponent<Collider2D>().enabled = false;
        var myBase = Make("MyBase", 0, 0);
        var brush = Make("Brush", 0, 0, parent: myBase);
        var animator = brush.AddComponent<Animator>();
        animator.enabled = false;
        var blush = Make("Blush", 1, 1, 1, 1);
        Script<blushOnSelection>(blush, b => { b.eyeUI = eyeUi; b.otherUi = otherUi; b.MyUi = myUi; b.myBrush = brush; b.otherBrush = otherBrush; b.otherBrushAnim = otherBrushAnim; });
        // The first tap shows this blush's UI and enables its brush animator. It also hides the
        // eye UI, the other UI and the other brush, shows the other brush's animation object, and
        // disables the blush collider, so the brush starts only once.
        Tap(1, 1);
        Assert.True(myUi.activeSelf);
        Assert.True(animator.enabled);
        Assert.False(eyeUi.activeSelf || otherUi.activeSelf || otherBrush.activeSelf);
        Assert.True(otherBrushAnim.activeSelf);
        Assert.False(blush.GetComponent<Collider2D>().enabled);

        var parked = Make("Parked", 0, 0);
        parked.SetActive(false);
        // brushAnim is added to the brush itself, so SendMessage of AnimEndFunctions reaches it.
        // The brush is moved to (3, 3) first, so the asserted local x afterwards shows the event
        // repositioned it before hiding it.
        Script<brushAnim>(brush, b => { b.myObj = parked; b.otherbase = otherBase; b.isTextured = true; });
        brush.transform.localPosition = new Vector3(3, 3, 0);
        brush.SendMessage("AnimEndFunctions");
        Assert.True(parked.activeSelf);
        Assert.False(animator.enabled);
        Assert.Equal(0.98f, brush.transform.localPosition.x, 3);
        Assert.False(brush.activeSelf);
        Assert.True(otherBase.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TapOnAFinButtonPutsTheNewFinOn()
    {
        var fin = Make("Fin", 0, 0).AddComponent<SpriteMeshInstance>();
        var mesh = new SpriteMesh();
        // A tap on the playitOn object at (1, 1) is expected to put its newfin mesh on the fin's
        // SpriteMeshInstance.
        Script<playitOn>(Make("Play", 1, 1, 1, 1), p => { p.fin = fin.gameObject; p.newfin = mesh; });
        Tap(1, 1);
        Assert.Same(mesh, fin.spriteMesh);
    }

    [Fact]
    public void CurrentPageDrivesTheUiAndSelectionButtonsShowTheirScroller()
    {
        // Ten page children sit under a content object, with the ScrollRect on the panel.
        // deactivateUi receives ten UI objects, entry 8 of which starts inactive.
        var panel = Make("Panel", 0, -5);
        var content = Make("Content", 0, -5, parent: panel);
        for (int i = 0; i < 10; i++) Make("Page", 0, 0, parent: content);
        var scroll = panel.AddComponent<ScrollRect>();
        scroll.content = content.transform;
        Script<ScrollSnapRect>(panel);
        var all = new GameObject[10];
        for (int i = 0; i < all.Length; i++) all[i] = Make("Ui" + i, 0, 0);
        all[8].SetActive(false);
        Script<deactivateUi>(Make("Deactivate", 0, 0), d => d.allUi = all);
        // After the first frame the snap rect is on page 0. Only entries 0, 8 and 9 are expected
        // active, so entry 8 is switched on and the others are switched off.
        Host.Frame();
        Assert.Equal(0, ScrollSnapRect._currentPage);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, true, true }, System.Array.ConvertAll(all, g => g.activeSelf));

        // moveScrollToRight is a static request. The next frame moves one page right, to page 1,
        // and entry 0 is hidden.
        ScrollSnapRect.moveScrollToRight = true;
        Host.Frame();
        Assert.Equal(1, ScrollSnapRect._currentPage);
        Assert.False(all[0].activeSelf);
        // Setting the normalized position near the right end and tapping the panel snaps to the
        // last page, 9. A further move-right request leaves it on 9, where entry 5 is active.
        scroll.horizontalNormalizedPosition = 0.97f;
        Tap(0, -5);
        Assert.Equal(9, ScrollSnapRect._currentPage);
        ScrollSnapRect.moveScrollToRight = true;
        Host.Frame();
        Assert.Equal(9, ScrollSnapRect._currentPage);
        Assert.True(all[5].activeSelf);

        var scrollers = new[] { Make("A", 0, 0), Make("B", 0, 0), Make("C", 0, 0) };
        var uiSprite = Make("UiSprite", 0, 0).AddComponent<Image>();
        uiSprite.enabled = false;
        // mynum 1 selects the second of three scrollers. Only that one is active afterwards, and
        // the uiSprite is shown.
        Script<SelectionBtns>(Make("Select", 0, 0), s => { s.scrollers = scrollers; s.mynum = 1; s.uiSprite = uiSprite; }).enableMyScroller();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(scrollers, g => g.activeSelf));
        Assert.True(uiSprite.enabled);

        var (button, _, lockImage) = Button(false);
        // ChangeUI on an unlocked eyeschange with mynum 2 activates only the third scroller and
        // turns the second off.
        Script<eyeschange>(button, e => { e.ui = scrollers; e.mynum = 2; e.lockimage = lockImage; e.noInternetDb = noNet; }).ChangeUI();
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(scrollers, g => g.activeSelf));

        GameObject myUi = Make("LensUi", 0, 0), notMyUi = Make("NotLensUi", 0, 0);
        myUi.SetActive(false);
        // Tapping the lensSelec object at (2, 2) shows its own UI and hides the other one.
        Script<lensSelec>(Make("Lens", 2, 2, 1, 1), l => { l.myUi = myUi; l.notmyUi = notMyUi; });
        Tap(2, 2);
        Assert.True(myUi.activeSelf);
        Assert.False(notMyUi.activeSelf);
    }
}
