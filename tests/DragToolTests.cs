/*
 * Checks the drag tools of the face scene by placing objects at world positions, driving the
 * pointer with the base class's Pointer, Drag and Tap helpers, and stepping frames. Every tool
 * here shares one Panel, whose ScrollRect a tool is expected to disable while held and enable
 * again once it has settled after release. Results are read from sprites, renderer alpha and
 * enabled flags, active states, positions, and ScrollSnapRect's current page.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Face wash, dark-circle remover, tweezers, fruit slices, lips and particles.
/// </summary>
public class DragToolTests : SceneTest
{
    readonly GameObject panel;
    /// <summary>
    /// Tools are expected to show noShadow while held and shadow again once back in place, so the
    /// two must be distinct sprites.
    /// </summary>
    readonly Sprite shadow = SpriteOf(new Texture2D(1, 1)), noShadow = SpriteOf(new Texture2D(1, 1));

    public DragToolTests()
    {
        panel = Make("Panel", 0, -5);
        panel.AddComponent<ScrollRect>();
    }

    /// <summary>
    /// Rounds to two decimal places, which allows for float drift in positions moved a little each
    /// frame.
    /// </summary>
    static void AssertAt(float x, float y, GameObject go)
    {
        Assert.Equal(x, go.transform.position.x, 2);
        Assert.Equal(y, go.transform.position.y, 2);
    }

    [Fact]
    public void FaceWashColoursTheMaskAndTheShowerWashesItAway()
    {
        var pink = SpriteOf(new Texture2D(1, 1));
        var soap = Make("Soap", 3, -3, 0.5f, 0.5f);
        var soapAnimator = soap.AddComponent<Animator>();
        // Disabled first, so that enabling it on the second tap can be observed.
        soapAnimator.enabled = false;
        soap.SetActive(false);
        var firstAnim = Make("SoapAnim", 0, 0);
        firstAnim.SetActive(false);
        Script<soapAnim>(firstAnim, s => s.soap = soap);
        Script<clicktube>(Make("Tube", -3, -3, 1, 1), c => { c.mysoap = pink; c.soapforAnim = firstAnim; c.soapDrag = soap; });
        // The first tap picks the pink colour and starts the soap animation. The
        // AvtiveDragAbleSoap message ends that animation and shows the draggable soap, and a
        // second tap starts the soap's own animator.
        Tap(-3, -3);
        Assert.Same(pink, AppController.soapcolor);
        Assert.True(firstAnim.activeSelf);
        firstAnim.SendMessage("AvtiveDragAbleSoap");
        Assert.True(soap.activeSelf);
        Assert.False(firstAnim.activeSelf);
        Tap(-3, -3);
        Assert.True(soapAnimator.enabled);

        var mask = Make("Mask", 0, 0);
        var piece = Make("Piece", 0, 1, 1, 1, mask);
        piece.GetComponent<SpriteRenderer>().enabled = false;
        var pieceAnimator = piece.AddComponent<Animator>();
        var water = Make("Water", 0, 0);
        water.SetActive(false);
        var shower = Make("Shower", 3, 1, 0.5f, 0.5f);
        var spray = Make("Spray", 3, 1, 0.5f, 0.5f, shower);
        spray.SetActive(false);
        var drops = Make("Drops", 0, 0);
        Script<drag>(shower, d => { d.ishower = true; d.shower = spray; d.waterParticles = drops; d.panel = panel; });
        Script<facewashwork>(piece, f => { f.soap = soap; f.shower = spray; f.mask = mask; f.waterDrop = water; });
        // Holding the soap over the piece for one frame is expected to paint it pink and show it;
        // the soap is then moved back so it does not affect the wash.
        soap.transform.position = new Vector3(0, 1, 0);
        Host.Frame();
        Assert.Same(pink, piece.GetComponent<SpriteRenderer>().sprite);
        Assert.True(piece.GetComponent<SpriteRenderer>().enabled);
        soap.transform.position = new Vector3(3, -3, 0);

        Pointer(3, 1, true);
        Assert.True(spray.activeSelf);
        Assert.False(panel.GetComponent<ScrollRect>().enabled);
        // After 4 frames held over the mask, water is expected to be on and the piece animating
        // out while the mask remains. After 6 more frames, 10 in all, the mask is expected to be
        // gone.
        Pointer(0, 0, true, 4);
        Assert.True(water.activeSelf);
        Assert.True(pieceAnimator.GetBool("out"));
        Assert.True(mask.activeSelf);
        Pointer(0, 0, true, 6);
        Assert.False(mask.activeSelf);
        // Twelve frames after release, the shower is expected to be back at its start with spray
        // and drops off and scrolling allowed again.
        Pointer(0, 0, false, 12);
        Assert.False(spray.activeSelf);
        Assert.False(drops.activeSelf);
        AssertAt(3, 1, shower);
        Assert.True(panel.GetComponent<ScrollRect>().enabled);

        // A replayed scene makes its mask anew, and the new mask waits for its own wash.
        var replayMask = Make("Mask", 0, 0);
        Script<facewashwork>(Make("Piece", 0, 1, 1, 1, replayMask), f => { f.soap = soap; f.shower = spray; f.mask = replayMask; f.waterDrop = water; });
        Host.Frame();
        Assert.True(replayMask.activeSelf);
    }

    [Fact]
    public void DarkCircleRemoverFadesTheTargetItIsHeldOverThenSlidesBack()
    {
        GameObject left = Make("DarkLeft", -1, 1, 1, 0.5f), right = Make("DarkRight", 1, 1, 1, 0.5f);
        var remover = Make("Remover", 3, -2, 0.5f, 1);
        var tip = Make("Tip", 3, -2.5f, 0.2f, 0.2f, remover);
        Script<darkremover>(remover, d => { d.left = left; d.right = right; d.mycol = tip; d.panel = panel; d.shadowObj = shadow; d.nonshadowObj = noShadow; });
        Pointer(3, -2, true);
        Assert.Same(noShadow, remover.GetComponent<SpriteRenderer>().sprite);
        // Three frames over the left target leave its alpha at 0.7, which fits 0.1 per frame from
        // 1, while the right target is untouched.
        Pointer(-1, 0.5f, true, 3);
        Assert.Equal(0.7f, left.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal(1f, right.GetComponent<SpriteRenderer>().color.a);

        // Scrolling stays off right after release; it comes back with the shadow sprite only once
        // the remover has slid home within 11 frames.
        Pointer(-1, 0.5f, false);
        Assert.False(panel.GetComponent<ScrollRect>().enabled);
        Host.Frame(11);
        AssertAt(3, -2, remover);
        Assert.True(panel.GetComponent<ScrollRect>().enabled);
        Assert.Same(shadow, remover.GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>
    /// Builds the tweezers at (2, -4) with a tip child one unit below them; the tip, not the body,
    /// is what passes over the brows.
    /// </summary>
    tweazerdrag Tweezers(GameObject left, GameObject right, GameObject particle) =>
        Script<tweazerdrag>(Make("Tweezers", 2, -4, 0.6f, 2), t =>
        {
            t.mycol = Make("Tip", 2, -5, 0.2f, 0.2f, t.gameObject);
            t.eyebrowleft = left;
            t.eyebrowRight = right;
            t.particle = particle;
            t.panel = panel;
            t.shadowObj = shadow;
            t.nonShadowObj = noShadow;
        });

    [Fact]
    public void TweezersPluckTheEyebrowTheTipPassesOver()
    {
        GameObject left = Make("BrowLeft", -1, 2, 1.2f, 0.4f), right = Make("BrowRight", 1, 2, 1.2f, 0.4f), particle = Make("Particle", 0, 0);
        particle.SetActive(false);
        var tweezers = Tweezers(left, right, particle);
        // Drags from the tweezers to the left brow in six steps without release; the left brow is
        // expected to be plucked and the particle placed at it.
        Drag(2, -4, -1, 2, 6, release: false);
        Assert.False(left.activeSelf);
        Assert.True(right.activeSelf);
        Assert.True(particle.activeSelf);
        AssertAt(-1, 2, particle);

        Pointer(-1, 2, false);
        Assert.Same(shadow, tweezers.GetComponent<SpriteRenderer>().sprite);
        Assert.False(particle.activeSelf);
        AssertAt(2, -4, tweezers.gameObject);
    }

    [Fact]
    public void ADragThatDoesNotBeginOnTheItemDoesNothing()
    {
        GameObject left = Make("BrowLeft", -1, 2, 1.2f, 0.4f), particle = Make("Particle", 0, 0);
        var tweezers = Tweezers(left, left, particle);
        var item = Make("Item", -2, -4, 0.5f, 0.5f);
        Script<drag>(item, d => d.panel = panel);
        // The drag starts at (0, -4), between the tweezers at x 2 and the item at x -2 and on
        // neither, so nothing is expected to move and scrolling stays on.
        Drag(0, -4, -1, 1, 6, release: false);
        AssertAt(2, -4, tweezers.gameObject);
        AssertAt(-2, -4, item);
        Assert.True(left.activeSelf);
        Assert.True(panel.GetComponent<ScrollRect>().enabled);
    }

    [Fact]
    public void FruitSlicesFillTheirEyesThenTheAnimationPlaysAndThePageMoves()
    {
        // Eight pages give seven gaps, so a normalized position of 5/7 is page 5 when counting
        // from 0.
        var content = Make("Content", 0, -5, parent: panel);
        for (int i = 0; i < 8; i++) Make("Page", 0, 0, parent: content);
        var scroll = panel.GetComponent<ScrollRect>();
        scroll.content = content.transform;
        scroll.horizontalNormalizedPosition = 5 / 7f;
        Script<ScrollSnapRect>(panel);
        GameObject leftEye = Make("LeftEye", -1, 1, 0.6f, 0.6f), rightEye = Make("RightEye", 1, 1, 0.6f, 0.6f);
        leftEye.GetComponent<SpriteRenderer>().enabled = false;
        rightEye.GetComponent<SpriteRenderer>().enabled = false;
        var anim = Make("FruitAnim", 0, 0).AddComponent<Animator>();
        anim.enabled = false;
        Sprite leftSlice = SpriteOf(new Texture2D(1, 1)), rightSlice = SpriteOf(new Texture2D(1, 1));
        foreach (var (x, isLeft) in new[] { (-2f, true), (2f, false) })
            Script<fruitDrag>(Make(isLeft ? "LeftSlice" : "RightSlice", x, -3, 0.5f, 0.5f), f =>
            {
                f.Lfruit = leftEye;
                f.Rfruit = rightEye;
                f.LfruitSpr = leftSlice;
                f.RfruitSpr = rightSlice;
                f.fruitAnim = anim.gameObject;
                f.panel = panel;
                f.isLeftFruit = isLeft;
            });
        Drag(-2, -3, -1, 0.2f);
        Assert.Same(leftSlice, leftEye.GetComponent<SpriteRenderer>().sprite);
        Assert.True(leftEye.GetComponent<SpriteRenderer>().enabled);
        Assert.False(rightEye.GetComponent<SpriteRenderer>().enabled);
        // 33 frames, just over one second, pass between the two slices.
        Host.Frame(33);
        Drag(2, -3, 1, 0.2f);
        Assert.Same(rightSlice, rightEye.GetComponent<SpriteRenderer>().sprite);
        // Filling the second eye does not start the animation at once: it is expected 33 frames
        // later, with the page turning to 6 after 64 more frames, two seconds.
        Assert.False(anim.enabled);
        Host.Frame(33);
        Assert.True(anim.enabled);
        Assert.Equal(5, ScrollSnapRect._currentPage);
        Host.Frame(64);
        Assert.Equal(6, ScrollSnapRect._currentPage);

        leftEye.GetComponent<SpriteRenderer>().enabled = false;
        // A listener placed just above the left eye is expected to show that eye again within one
        // frame.
        Script<fruitListner>(Make("Listener", -1, 1.2f, 0.3f, 0.3f), l => l.lefteye = leftEye);
        Host.Frame();
        Assert.True(leftEye.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void GlossAndLipstickColoursRaiseTheLipsAlpha()
    {
        var lipstick = Make("Gloss", 0, -1, 0.5f, 0.5f);
        var gloss = Make("LipsGloss", 0, -1, 1, 0.4f);
        gloss.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Script<lipsFunction>(gloss, l => { l.isLipGloss = true; l.lipstick = lipstick; });
        // Gloss overlapping the lipstick for 3 frames goes from alpha 0 to 0.3, which fits 0.1 per
        // frame.
        Host.Frame(3);
        Assert.Equal(0.3f, gloss.GetComponent<SpriteRenderer>().color.a, 3);

        var sticks = new GameObject[4];
        var sprites = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            sticks[i] = Make("Stick" + i, -3 + i, -4, 0.5f, 0.5f);
            sprites[i] = SpriteOf(new Texture2D(1, 1));
        }
        var lips = Make("Lips", 3, 2, 1, 0.4f);
        lips.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Script<lipsFunction>(lips, l => { l.LipStickForColor = sticks; l.lipsArray = sprites; });
        // No stick overlaps the lips yet, so alpha stays 0. Once stick 2 is moved onto them, two
        // frames give its sprite and alpha 0.2.
        Host.Frame();
        Assert.Equal(0f, lips.GetComponent<SpriteRenderer>().color.a);
        sticks[2].transform.position = new Vector3(3, 2, 0);
        Host.Frame(2);
        Assert.Same(sprites[2], lips.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0.2f, lips.GetComponent<SpriteRenderer>().color.a, 3);
    }

    [Fact]
    public void ParticlesFollowBubblesPressesTimersAndMaterials()
    {
        var bubbles = new GameObject[8];
        for (int i = 0; i < 8; i++) bubbles[i] = Make("Bubble" + i, 0, 0);
        var effects = new GameObject[4];
        for (int i = 0; i < 4; i++) effects[i] = Make("Effect" + i, 0, 0);
        Script<bubbles>(Make("Bubbles", 0, 0), b =>
        {
            (b.bubble1, b.bubble2, b.bubble3, b.bubble4, b.bubble5, b.bubble6, b.bubble7, b.bubble8) = (bubbles[0], bubbles[1], bubbles[2], bubbles[3], bubbles[4], bubbles[5], bubbles[6], bubbles[7]);
            (b.particlesLeft, b.particlesRight, b.particlesUp, b.particlesDown) = (effects[0], effects[1], effects[2], effects[3]);
        });
        // The effects are expected to turn on only at scale 0.9, stay on at 0.7 while shrinking
        // and turn off at 0.5, so turning on and off use different thresholds.
        foreach (var (scale, expected) in new[] { (0.5f, false), (0.7f, false), (0.9f, true), (0.7f, true), (0.5f, false) })
        {
            foreach (var bubble in bubbles) bubble.transform.localScale = new Vector3(scale, scale, 1);
            Host.Frame();
            Assert.All(effects, e => Assert.Equal(expected, e.activeSelf));
        }

        var click = Make("ClickParticle", 0, 0);
        click.SetActive(false);
        // A 7x12 object at the origin catches the press at (1, 2); the click particle is expected
        // there while pressed and off 14 frames after release.
        Script<clickParticles>(Make("Screen", 0, 0, 7, 12), c => c.clickOnParticle = click);
        Pointer(1, 2, true, 3);
        Assert.True(click.activeSelf);
        AssertAt(1, 2, click);
        Pointer(1, 2, false, 14);
        Assert.False(click.activeSelf);

        var timed = Make("Timed", 0, 0);
        var system = timed.AddComponent<ParticleSystem>();
        // 0.5 s is 16 frames at 1/32 s: after 15 frames, 0.46875 s, it is still active, and after
        // 17 frames, 0.53125 s, it is off and stopped.
        Script<particletime>(timed, p => p.stopTime = 0.5f);
        Host.Frame(15);
        Assert.True(timed.activeSelf);
        Host.Frame(2);
        Assert.False(timed.activeSelf);
        Assert.False(system.isPlaying);

        var fleek = new Material();
        var sparkle = Make("Sparkle", 0, 0);
        sparkle.AddComponent<ParticleSystem>();
        var renderer = sparkle.AddComponent<Renderer>();
        // The material is set on the first frame, and after being cleared it is only set again on
        // the 33rd frame. This fits a change every changeTiming second, 32 frames at the stub's
        // step.
        Script<parentParticles>(sparkle, p => { p.fleeks = new[] { fleek }; p.changeTiming = 1; });
        Host.Frame();
        Assert.Same(fleek, renderer.material);
        renderer.material = null;
        Host.Frame(31);
        Assert.Null(renderer.material);
        Host.Frame();
        Assert.Same(fleek, renderer.material);
    }
}
