/*
 * Tests the brush scripts that paint on a copy of a sprite's texture. These are newColoring
 * canvases driven by the eyelash brush, the eyeshadow remover and the spa shower; neewColoring
 * pictures driven by paintbrushdrag; the eyebrow colour button; and AppearDisappearSpirite sprites
 * revealed by click or drag. Each canvas shows a fully clear 200x100 texture over an original of
 * one colour, so an opaque pixel after a stroke marks where the original was revealed. Opaque
 * fills the shown copy with blue instead, so that erased pixels turn clear. Strokes run along
 * world y = 2, which is row 50, one pointer frame per point. Several tests set the screen height
 * to 1440 and check that the brush still lands under the pointer or nib.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Brushes that reveal, paint or erase on the copy of a sprite's texture. Each canvas is a 200x100
/// picture centred at (1, 2): world (x, y) lies over pixel (100 x, 100 (y - 1.5)).
/// </summary>
public class PaintingTests : SceneTest
{
    static readonly Color Clear = new Color(0, 0, 0, 0), Red = new Color(1, 0, 0, 1), Green = new Color(0, 1, 0, 1), Blue = new Color(0, 0, 1, 1);
    /// <summary>
    /// An 8x8 white brush. Strokes along row 50 are checked a few rows off, such as row 53, while
    /// rows 30 away stay clear.
    /// </summary>
    readonly Texture2D brush = Filled(8, 8, new Color(1, 1, 1, 1));
    readonly GameObject panel;

    public PaintingTests()
    {
        panel = Make("Panel", 0, -5);
        panel.AddComponent<ScrollRect>();
    }

    static Texture2D Shown(Component canvas) => canvas.GetComponent<SpriteRenderer>().sprite.texture;

    /// <summary>
    /// Makes the shown copy fully blue, so erased pixels read alpha 0 and untouched ones stay Blue.
    /// </summary>
    static void Opaque(Component canvas) => Shown(canvas).SetPixels(Filled(200, 100, Blue).GetPixels());

    /// <summary>
    /// A canvas is 2 by 1 world units at (x, 2). With the default x = 1 it spans world x 0 to 2, so
    /// x 0.3 is column 30. At x = 3 it spans 2 to 4, so x 2.4 is column 40.
    /// </summary>
    newColoring Canvas(newColoring.WORK_ON workOn, Color source, float x = 1)
    {
        var go = Make("Canvas", x, 2, 2, 1);
        go.GetComponent<SpriteRenderer>().sprite = SpriteOf(Filled(200, 100, Clear));
        // Every canvas starts as APPEAR with a red or other single-colour original. workOn chooses
        // DRAG for strokes or CLICK for presses.
        return Script<newColoring>(go, c => { c.brushTexture = brush; c.originalSpriteTexture = Filled(200, 100, source); c.workOn = workOn; c.action = newColoring.ACTION.APPEAR; });
    }

    /// <summary>Moves the nib with the held pointer through the points, one frame each; a press paints nothing.</summary>
    static void Stroke(GameObject nib, params float[] xs)
    {
        foreach (var x in xs)
        {
            nib.transform.position = new Vector3(x, 2, 0);
            Pointer(x, 2, true);
        }
    }

    [Fact]
    public void EyelashBrushSetsTheLashAndRevealsItAlongTheStroke()
    {
        var lash = Canvas(newColoring.WORK_ON.DRAG, Red);
        var copy = Shown(lash);
        var style = SpriteOf(new Texture2D(1, 1));
        var brushGo = Make("LashBrush", 0.3f, -2, 0.5f, 0.5f);
        var nib = Make("Nib", 0.3f, -2, 0.1f, 0.1f, brushGo);
        Script<eyelashesWork>(brushGo, e => { e.panel = panel; e.eyeLash = lash.gameObject; e.nib = nib; e.myeyeLash = style; e.shadowObj = style; e.nonShadowObj = style; });
        // Pressing on the brush at (0.3, -2) is expected to set the lash sprite to the chosen
        // style, enable the lash collider and disable the panel's ScrollRect.
        Pointer(0.3f, -2, true);
        Assert.Same(style, lash.GetComponent<SpriteRenderer>().sprite);
        Assert.True(lash.GetComponent<Collider2D>().enabled);
        Assert.False(panel.GetComponent<ScrollRect>().enabled);
        // The stroke runs along y = 2 from x 0.3 to 0.9. Columns 30, 60 and 90 turn red, as does
        // row 53. Column 150, past the end, and row 80, above, stay clear.
        foreach (var x in new[] { 0.3f, 0.5f, 0.7f, 0.9f, 0.9f }) Pointer(x, 2, true);
        Assert.Equal(Red, copy.GetPixel(30, 50));
        Assert.Equal(Red, copy.GetPixel(60, 50));
        Assert.Equal(Red, copy.GetPixel(90, 53));
        Assert.Equal(0, copy.GetPixel(150, 50).a);
        Assert.Equal(0, copy.GetPixel(60, 80).a);

        // Release disables the lash collider at once. Within 34 frames the brush is back at y = -2
        // and scrolling is on again.
        Pointer(0.9f, 2, false);
        Assert.False(lash.GetComponent<Collider2D>().enabled);
        Host.Frame(34);
        Assert.Equal(-2, brushGo.transform.position.y, 3);
        Assert.True(panel.GetComponent<ScrollRect>().enabled);
    }

    [Fact]
    public void EyeshadowRemoverErasesBothTargetsWhileHeld()
    {
        // The two canvases sit side by side at x 1 and x 3. The stroke from 1.5 to 2.4 crosses
        // world x 2, covering columns 150 to 199 of the first and 0 to 40 of the second.
        newColoring first = Canvas(newColoring.WORK_ON.DRAG, Red), second = Canvas(newColoring.WORK_ON.DRAG, Red, 3);
        Opaque(first);
        Opaque(second);
        var pearl = Make("Pearl", 0.5f, -2, 0.5f, 0.5f);
        pearl.GetComponent<SpriteRenderer>().enabled = false;
        Script<eyeshadowpearl>(pearl, p => { p.myObj1 = first.gameObject; p.myobj2 = second.gameObject; p.panel = panel; });
        Pointer(0.5f, -2, true);
        Assert.True(pearl.GetComponent<SpriteRenderer>().enabled);
        // While held, isRemover is true and both targets are erased along the stroke. Column 50 of
        // the first, column 150 of the second, and row 90 stay blue.
        foreach (var x in new[] { 1.5f, 1.8f, 2.1f, 2.4f, 2.4f }) Pointer(x, 2, true);
        Assert.True(AppController.isRemover);
        Assert.Equal(0, Shown(first).GetPixel(180, 50).a);
        Assert.Equal(0, Shown(second).GetPixel(20, 50).a);
        Assert.Equal(Blue, Shown(first).GetPixel(50, 50));
        Assert.Equal(Blue, Shown(second).GetPixel(150, 50));
        Assert.Equal(Blue, Shown(first).GetPixel(180, 90));

        // Release clears isRemover, disables both canvas colliders and re-enables scrolling.
        Pointer(2.4f, 2, false);
        Assert.False(AppController.isRemover);
        Assert.False(first.GetComponent<Collider2D>().enabled);
        Assert.False(second.GetComponent<Collider2D>().enabled);
        Assert.True(panel.GetComponent<ScrollRect>().enabled);
    }

    [Fact]
    public void SpaShowerShowsWaterHidesTheMaskAndErasesUnderTheNib()
    {
        var colourMask = Canvas(newColoring.WORK_ON.DRAG, Red);
        Opaque(colourMask);
        GameObject mask = Make("Mask", 0, 0), water = Make("Water", 0, 0), particles = Make("Particles", 0, 0);
        water.SetActive(false);
        GameObject lid = Make("Lid", 0, 0, 1, 1), liner = Make("Liner", 0, 0, 1, 1);
        lid.GetComponent<SpriteRenderer>().enabled = false;
        var shower = Make("Shower", 0.5f, -2, 0.4f, 0.4f);
        var nib = Make("Nib", 0.5f, -2, 0.1f, 0.1f, shower);
        Script<showerdraging>(shower, s =>
        {
            s.mask = mask;
            s.particles = particles;
            s.panel = panel;
            s.eylid = lid;
            s.eyeliner = liner;
            s.mynib = nib;
            s.colormask = colourMask.gameObject;
            s.waterMask = water;
            s.isSpa = true;
        });
        // Pressing the shower enables the eyelid renderer and disables the eyeliner renderer.
        Pointer(0.5f, -2, true);
        Assert.True(lid.GetComponent<SpriteRenderer>().enabled);
        Assert.False(liner.GetComponent<SpriteRenderer>().enabled);
        // The pointer moves along y = 1, yet the check is on row 50, which is world y 2. Column
        // 80, within the stroke's x span of 0.5 to 1.1, is erased, and column 150 beyond it stays
        // blue. Water shows and the mask hides while held.
        foreach (var x in new[] { 0.5f, 0.8f, 1.1f, 1.1f }) Pointer(x, 1, true);
        Assert.True(water.activeSelf);
        Assert.False(mask.activeSelf);
        Assert.Equal(0, Shown(colourMask).GetPixel(80, 50).a);
        Assert.Equal(Blue, Shown(colourMask).GetPixel(150, 50));

        // Release hides the water and particles, disables the colour mask's collider, re-enables
        // the eyeliner, and returns the shower to y = -2.
        Pointer(1.1f, 1, false);
        Assert.False(water.activeSelf);
        Assert.False(particles.activeSelf);
        Assert.False(colourMask.GetComponent<Collider2D>().enabled);
        Assert.True(liner.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(-2, shower.transform.position.y, 3);
    }

    /// <summary>
    /// Builds a neewColoring picture on the same 200x100 layout, plus a paintbrushdrag at (-2, -2)
    /// with colour index 1, which is Blue in colorValue. isColor chooses painting that colour over
    /// revealing the red original.
    /// </summary>
    neewColoring Picture(bool isColor)
    {
        var go = Make("Picture", 1, 2, 2, 1);
        go.AddComponent<AudioSource>();
        go.GetComponent<SpriteRenderer>().sprite = SpriteOf(Filled(200, 100, Clear));
        var picture = Script<neewColoring>(go, c =>
        {
            c.brushTexture = brush;
            c.originalSpriteTexture = Filled(200, 100, Red);
            c.action = neewColoring.ACTION.APPEAR;
            c.workOn = neewColoring.WORK_ON.DRAG;
            c.isColor = isColor;
            c.colorValue = new[] { Green, Blue };
        });
        Script<paintbrushdrag>(Make("PaintBrush", -2, -2, 0.5f, 0.5f), b => { b.panel = panel; b.colorIndex = 1; });
        return picture;
    }

    /// <summary>
    /// Presses on the paint brush at (-2, -2) first. It then drags along y = 2 through the points
    /// and releases at the last one, xs[^1].
    /// </summary>
    static void BrushStroke(params float[] xs)
    {
        Pointer(-2, -2, true);
        foreach (var x in xs) Pointer(x, 2, true);
        Pointer(xs[^1], 2, false);
    }

    [Fact]
    public void FreePaintingRevealsWhileABrushIsHeldAndTheRemoverErases()
    {
        var picture = Picture(false);
        // Dragging over the picture without first pressing the brush reveals nothing.
        foreach (var x in new[] { 0.3f, 0.6f, 0.9f }) Pointer(x, 2, true);
        Assert.Equal(0, Shown(picture).GetPixel(60, 50).a);
        Pointer(0.9f, 2, false);

        BrushStroke(0.3f, 0.6f, 0.9f);
        // With isColor false, paintbrushdrag.iscolor stays false and the stroke reveals the red
        // original from column 30 to 90.
        Assert.False(paintbrushdrag.iscolor);
        Assert.Equal(Red, Shown(picture).GetPixel(30, 50));
        Assert.Equal(Red, Shown(picture).GetPixel(60, 53));
        Assert.Equal(Red, Shown(picture).GetPixel(90, 50));
        Assert.Equal(0, Shown(picture).GetPixel(150, 50).a);
        Assert.Equal(0, Shown(picture).GetPixel(60, 80).a);

        // After 12 frames the remover flag is set by hand. A stroke from 0.5 to 0.7 erases column
        // 60 but leaves column 35, outside its span, red.
        Host.Frame(12);
        AppController.isRemover = true;
        BrushStroke(0.5f, 0.7f);
        Assert.Equal(0, Shown(picture).GetPixel(60, 50).a);
        Assert.Equal(Red, Shown(picture).GetPixel(35, 50));
    }

    [Fact]
    public void FreePaintingWithIsColorPaintsTheHeldBrushColour()
    {
        // The stroke from 0.3 to 0.6 paints Blue, which is colorValue[1], and records index 1 in
        // AppController.paintColorSelected.
        var picture = Picture(true);
        BrushStroke(0.3f, 0.6f);
        Assert.Equal(1, AppController.paintColorSelected);
        Assert.Equal(Blue, Shown(picture).GetPixel(45, 50));
        Assert.Equal(0, Shown(picture).GetPixel(150, 50).a);
    }

    [Fact]
    public void ChosenEyebrowColourIsWhatLaterClicksReveal()
    {
        var brow = Canvas(newColoring.WORK_ON.CLICK, Red);
        var frame = Make("Frame", 0, 0);
        frame.AddComponent<Image>().enabled = false;
        var button = Make("Black", 0, 0, parent: frame);
        var lockImage = Make("Lock", 0, 0, parent: button).AddComponent<Image>();
        lockImage.enabled = false;
        var noNet = Make("NoNet", 0, 0);
        noNet.SetActive(false);
        var black = Filled(200, 100, new Color(0, 0, 0, 1));
        // changeColor on an unlocked brow button enables its frame highlight. The black texture it
        // passes becomes what the brow reveals.
        Script<uiEyeBrow>(button, u => { u.girlPart = brow.gameObject; u.mysprTexture = black; u.lockImage = lockImage; u.noNet = noNet; }).changeColor();
        Assert.True(frame.GetComponent<Image>().enabled);

        var nib = Make("Nib", 0.5f, 2);
        // setPaintServicesOn(false, nib) makes the canvas reveal at the nib; true erases, as a
        // later test shows. A press anywhere, here (-3, -3), reveals black at the nib's column 50
        // and leaves column 150 clear.
        brow.setPaintServicesOn(false, nib);
        Pointer(-3, -3, true);
        Assert.Equal(new Color(0, 0, 0, 1), Shown(brow).GetPixel(50, 50));
        Assert.Equal(0, Shown(brow).GetPixel(150, 50).a);
        nib.transform.position = new Vector3(1.5f, 2, 0);
        // The pointer is still held, so this frame is not a new press. Moving the nib over column
        // 150 reveals nothing there, because CLICK paints only on the press.
        Pointer(-3, -3, true);
        Assert.Equal(0, Shown(brow).GetPixel(150, 50).a);
    }

    [Fact]
    public void FreePaintingPastThePicturesEdgeOnATallerScreenPaintsUnderThePointer()
    {
        // With a 1440-high screen and the collider widened to 3 units, the stroke runs past the
        // picture's right edge at world x 2. Column 195 is red at row 47 but clear at row 57, so
        // the brush stays centred on row 50.
        Screen.height = 1440;
        var picture = Picture(false);
        picture.GetComponent<BoxCollider2D>().size = new Vector2(3, 1);
        BrushStroke(1.9f, 2.1f, 2.3f);
        Assert.Equal(Red, Shown(picture).GetPixel(195, 47));
        Assert.Equal(0, Shown(picture).GetPixel(195, 57).a);
    }

    [Fact]
    public void OnATallerScreenStrokesLandUnderTheNibAndADisappearCanvasStartsShown()
    {
        Screen.height = 1440;
        // Both canvases paint at the nib. It moves near the reveal canvas's right edge, then to x
        // 4.5. That is column 50 of the DISAPPEAR canvas at x 5 (spanning 4 to 6), which starts
        // red and is erased only around that point.
        var reveal = Canvas(newColoring.WORK_ON.DRAG, Red);
        reveal.GetComponent<BoxCollider2D>().size = new Vector2(3, 1);
        var eraseGo = Make("Erase", 5, 2, 2, 1);
        eraseGo.GetComponent<SpriteRenderer>().sprite = SpriteOf(Filled(200, 100, Red));
        var erase = Script<newColoring>(eraseGo, c => { c.brushTexture = brush; c.originalSpriteTexture = Filled(200, 100, Red); c.workOn = newColoring.WORK_ON.DRAG; c.action = newColoring.ACTION.DISAPPEAR; });
        var nib = Make("Nib", 0, 0);
        reveal.setPaintServicesOn(false, nib);
        erase.setPaintServicesOn(false, nib);
        Stroke(nib, 1.9f, 1.9f, 2.3f, 4.5f);
        Assert.Equal(Red, Shown(reveal).GetPixel(195, 47));
        Assert.Equal(0, Shown(reveal).GetPixel(195, 57).a);
        Assert.Equal(0, Shown(erase).GetPixel(50, 47).a);
        Assert.Equal(Red, Shown(erase).GetPixel(50, 57));
        Assert.Equal(Red, Shown(erase).GetPixel(150, 50));
    }

    [Fact]
    public void RemoverErasesWhatPaintingRevealed()
    {
        // A reveal stroke from 0.3 to 0.9 is followed by an erase stroke from 0.75 back to 0.6.
        // Column 70 is cleared again, while column 40, outside the second stroke, stays red.
        var canvas = Canvas(newColoring.WORK_ON.DRAG, Red);
        var nib = Make("Nib", 0, 0);
        canvas.setPaintServicesOn(false, nib);
        Stroke(nib, 0.3f, 0.3f, 0.6f, 0.9f);
        canvas.setPaintServicesOn(true, nib);
        Stroke(nib, 0.75f, 0.6f);
        Assert.Equal(Red, Shown(canvas).GetPixel(40, 50));
        Assert.Equal(0, Shown(canvas).GetPixel(70, 50).a);
        Assert.Equal(0, Shown(canvas).GetPixel(40, 80).a);
    }

    [Fact]
    public void BrushIsClippedAtTheTexturesEdges()
    {
        // The stroke from 0.02 to 1.98 puts the 8-pixel brush partly outside the texture at both
        // ends. The edge columns 0 and 199 are still revealed.
        var canvas = Canvas(newColoring.WORK_ON.DRAG, Red);
        var nib = Make("Nib", 0, 0);
        canvas.setPaintServicesOn(false, nib);
        Stroke(nib, 0.02f, 0.02f, 1.98f);
        Assert.Equal(Red, Shown(canvas).GetPixel(0, 50));
        Assert.Equal(Red, Shown(canvas).GetPixel(199, 50));
        Assert.Equal(0, Shown(canvas).GetPixel(100, 80).a);
    }

    [Fact]
    public void SpriteRevealsOnceAPressByClickAndOnMovedFramesByDrag()
    {
        // The sprite is 2 by 1 at (2, 3), so world x 1.5 is column 50 and x 2.5 is column 150 on
        // row 50.
        var go = Make("Reveal", 2, 3, 2, 1);
        go.GetComponent<SpriteRenderer>().sprite = SpriteOf(Filled(200, 100, Red));
        var reveal = Script<AppearDisappearSpirite>(go, a => { a.dummyTexture = brush; a.action = AppearDisappearSpirite.ACTION.APPEAR; a.workOn = AppearDisappearSpirite.WORK_ON.CLICK; });
        var shown = Shown(go.transform);
        // The APPEAR sprite's shown texture starts clear, though the sprite was given a red one.
        Assert.Equal(0, shown.GetPixel(50, 50).a);
        // In CLICK mode only the press reveals, around column 50, with column 60 clear. The held
        // frame and the release at column 150 reveal nothing.
        Pointer(1.5f, 3, true);
        Assert.Equal(Red, shown.GetPixel(50, 50));
        Assert.Equal(0, shown.GetPixel(60, 50).a);
        Pointer(2.5f, 3, true);
        Pointer(2.5f, 3, false);
        Assert.Equal(0, shown.GetPixel(150, 50).a);

        // In DRAG mode the press itself reveals nothing. The next frame, moved to x 2.6, reveals
        // column 160 but not column 150, so only the point moved to is painted.
        reveal.workOn = AppearDisappearSpirite.WORK_ON.DRAG;
        Pointer(2.5f, 3, true);
        Assert.Equal(0, shown.GetPixel(150, 50).a);
        Pointer(2.6f, 3, true);
        Assert.Equal(Red, shown.GetPixel(160, 50));
        Assert.Equal(0, shown.GetPixel(150, 50).a);
    }

    [Fact]
    public void OnATallerScreenTheBrushLandsUnderThePressAndDisappearErasesAShownSprite()
    {
        // Makes a CLICK-mode sprite 2 by 1 at (2, y), with a red sprite and the given action, and
        // returns the texture it shows.
        Texture2D Sprite(AppearDisappearSpirite.ACTION action, float y)
        {
            var go = Make("Sprite", 2, y, 2, 1);
            go.GetComponent<SpriteRenderer>().sprite = SpriteOf(Filled(200, 100, Red));
            Script<AppearDisappearSpirite>(go, a => { a.dummyTexture = brush; a.action = action; a.workOn = AppearDisappearSpirite.WORK_ON.CLICK; });
            return Shown(go.transform);
        }
        Screen.height = 1440;
        // On a 1440-high screen, a tap at (1.5, 3) reveals the APPEAR sprite and a tap at (1.5, 0)
        // erases the DISAPPEAR one, which starts red. Both land on column 50 centred on row 50,
        // checked at rows 47 and 57. Column 150 of the DISAPPEAR sprite stays red.
        Texture2D appear = Sprite(AppearDisappearSpirite.ACTION.APPEAR, 3), disappear = Sprite(AppearDisappearSpirite.ACTION.DISAPPEAR, 0);
        Assert.Equal(Red, disappear.GetPixel(50, 50));
        Tap(1.5f, 3);
        Tap(1.5f, 0);
        Assert.Equal(Red, appear.GetPixel(50, 47));
        Assert.Equal(0, appear.GetPixel(50, 57).a);
        Assert.Equal(0, disappear.GetPixel(50, 47).a);
        Assert.Equal(Red, disappear.GetPixel(50, 57));
        Assert.Equal(Red, disappear.GetPixel(150, 50));
    }
}
