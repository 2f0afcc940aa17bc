/*
 * Lets the player paint a sprite in or erase it by touch. Awake copies the SpriteRenderer's
 * texture into a new writable RGBA32 texture, shows a sprite built from that copy, and records the
 * sprite's lower-left screen corner. Update watches the pointer and calls EatIt with the screen
 * position on a press (CLICK) or a drag (DRAG) over any 2D collider. EatIt stamps the opaque
 * pixels of dummyTexture, centred on that point, into the copy: APPEAR copies the original pixels
 * back in, and DISAPPEAR sets their alpha to zero.
 */
using UnityEngine;

public class AppearDisappearSpirite : MonoBehaviour
{
    /// <summary>
    /// Brush stamp: only its pixels with alpha exactly 1 are applied, and its size in pixels sets
    /// the brush footprint.
    /// </summary>
    public Texture2D dummyTexture;
    public ACTION action = ACTION.DISAPPEAR;

    /// <summary>
    /// Whether a press or a drag edits the sprite.
    /// </summary>
    public WORK_ON workOn;

    public enum ACTION
    {
        APPEAR, DISAPPEAR
    }

    public enum WORK_ON
    {
        CLICK, DRAG
    }
    public GameObject spounge;
    private Sprite originalSprite;
    private Texture2D originalSpriteTexture;
    private Texture2D maskedSpriteTexture;
    private Color color = new Color(0, 0, 0, 0);
    private Color colorPixel, maskedPixel;
    private Vector2 rectPositionMin;
    private Vector2 touchPos;
    private int pixelCount = 0;
    private Color spritecolor;

    // Use this for initialization
    private void Awake()
    {
        pixelCount = 0;
        CreateDummySprite();
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        // Screen-space lower-left corner of the sprite, taken once here. The texture size is
        // treated as 720x1280 reference units: a centre at x=540 on a 1080-wide screen with a
        // 200-pixel texture gives 540 - 300/2 = 390.
        rectPositionMin = new Vector2(screenPos.x - AppController.getMWidth(maskedSpriteTexture.width)/2, screenPos.y - AppController.getMHeight(maskedSpriteTexture.height) / 2);

        // Sets the target alpha for stamped pixels. Only EatIt's DISAPPEAR branch uses it, so
        // there it is 0.
        switch (action)
        {
            case ACTION.APPEAR:
                newAlphaValue = 1;
                break;
            case ACTION.DISAPPEAR:
                newAlphaValue = 0;
                break;
        }
    }
    /// <summary>
    /// get the alph masked sprite
    /// </summary>
    private void Alphareading()
    {
        // Keeps the original RGB and zeroes every alpha, so APPEAR starts invisible. EatIt later
        // finds these pixels differ from the original wherever the original is visible.
        Color[] alphaPixel = originalSpriteTexture.GetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height);
        for (int i = 0; i < alphaPixel.Length; i++)
        {
            alphaPixel[i].a = 0;
        }
        maskedSpriteTexture.SetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height, alphaPixel);
        maskedSpriteTexture.Apply();
    }

    private void CreateDummySprite()
    {
        // Needs a SpriteRenderer and a readable source texture, since GetPixels throws on a
        // texture that is not readable.
        originalSprite = GetComponent<SpriteRenderer>().sprite;
        originalSpriteTexture = originalSprite.texture;

        int width = originalSpriteTexture.width;
        int height = originalSpriteTexture.height;

        // Editing a fresh copy leaves the source texture untouched; all later writes go only to
        // maskedSpriteTexture.
        maskedSpriteTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        Color[] pixels = originalSprite.texture.GetPixels(0, 0, width, height);
        maskedSpriteTexture.SetPixels(pixels);
        maskedSpriteTexture.Apply();

        // Swaps in a sprite over the copy, with its pivot centred and 100 pixels per unit, so
        // pixel edits show on screen.
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);
        // Only APPEAR starts invisible; DISAPPEAR starts from the visible copy and erases it.
        if (action == ACTION.APPEAR)
        {
            Alphareading();
        }
    }

    /// <summary>
    /// Set once a stroke has hit. In CLICK mode it blocks further stamps until the touch ends or is
    /// cancelled, or until no touch is reported.
    /// </summary>
    bool detected = false;

    void Update()
    {
        //Detect mouse down on this sprite
        touchPos = Utility.getPositionVector2();
        if (Utility.isTouched())
        {
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began)
            {
                if (workOn == WORK_ON.CLICK)
                {
                    if (!detected)
                    {
                        // The loop body runs at most once: any collider under the point, not
                        // necessarily this one, triggers a single stamp at the mouse position.
                        var hits = Physics2D.OverlapPointAll(touchPos);
                        for (int i = 0; i < hits.Length; i++)
                        {
                            EatIt(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            detected = true;
                            break;
                        }
                    }
                }
            }
            else if (Utility.getTouched_Phase2D(0) == TouchPhase.Moved)
            {
                if (workOn == WORK_ON.DRAG)
                {
                    var hits = Physics2D.OverlapPointAll(touchPos);
                    for (int i = 0; i < hits.Length; i++)
                    {
                        EatIt(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        detected = true;
                        break;
                    }
                }
            }
            else if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended || Utility.getTouched_Phase2D(0) == TouchPhase.Canceled)
            {
                if (detected)
                {
                    detected = false;
                }
            }
        }
        else
        {
            // With no touch reported, detected is cleared so the next press can stamp again.
            detected = false;
        }
    }

    float newAlphaValue;
    Color maskColor;
    bool isMaskColor;
    void EatIt(Vector2 touchPos)
    {
        switch (action)
        {
            case ACTION.APPEAR:
                // Pointer offset from the sprite's lower-left corner in screen pixels. getRWidth
                // and getRHeight turn it back into texture pixels.
                Vector2 mouseOffset = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
                for (int i = 0; i < dummyTexture.width; i++)
                {
                    for (int j = 0; j < dummyTexture.height; j++)
                    {
                        // Brush pixel (i, j) lands at the converted offset minus half the brush
                        // size plus i. For example, an offset of 100 with a 32-wide brush covers
                        // columns 84 to 115.
                        Vector2 newTextVector = new Vector2((AppController.getRWidth(mouseOffset.x) - dummyTexture.width / 2 + i), (AppController.getRHeight(mouseOffset.y) - dummyTexture.height / 2 + j));
                        if (dummyTexture.GetPixel(i, j).a == 1)
                        {
                            // Targets must lie strictly inside the texture. The fractional
                            // coordinate is rounded up with CeilToInt before reading or writing.
                            if ((newTextVector.x < maskedSpriteTexture.width && newTextVector.x > 0) && (newTextVector.y < maskedSpriteTexture.height && newTextVector.y > 0))
                            {
                                if (!isMaskColor)
                                {
                                    colorPixel = originalSpriteTexture.GetPixel(Mathf.CeilToInt(newTextVector.x), Mathf.CeilToInt(newTextVector.y));
                                    maskedPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(newTextVector.x), Mathf.CeilToInt(newTextVector.y));

                                }
                                else
                                {
                                    colorPixel = maskColor;
                                }
                                // Restores only pixels that are visible in the original and still
                                // differ in the copy, so repainting the same spot changes nothing.
                                // Each restored pixel increments pixelCount.
                                if (colorPixel.a != 0 && maskedPixel != colorPixel)
                                {
                                    pixelCount++;
                                    maskedSpriteTexture.SetPixel(Mathf.CeilToInt(newTextVector.x), Mathf.CeilToInt(newTextVector.y), colorPixel);
                                }

                            }
                        }

                    }
                }
                // One Apply per stamp uploads all SetPixel changes together; without it, none of
                // them would show.
                maskedSpriteTexture.Apply();
                break;
            case ACTION.DISAPPEAR:
                mouseOffset = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);

                for (int i = 0; i < dummyTexture.width; i++)
                {
                    for (int j = 0; j < dummyTexture.height; j++)
                    {
                        Vector2 newTextVector = new Vector2((AppController.getRWidth(mouseOffset.x) - dummyTexture.width / 2 + i), (AppController.getRHeight(mouseOffset.y) - dummyTexture.height / 2 + j));
                        if (dummyTexture.GetPixel(i, j).a == 1)
                        {
                            if ((newTextVector.x < maskedSpriteTexture.width && newTextVector.x > 0) && (newTextVector.y < maskedSpriteTexture.height && newTextVector.y > 0))
                            {
                                if (!isMaskColor)
                                {
                                    colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(newTextVector.x), Mathf.CeilToInt(newTextVector.y));
                                }
                                else
                                {
                                    colorPixel = maskColor;
                                }
                                // Pixels already at the target alpha are skipped, so repeated
                                // strokes leave erased pixels alone. RGB is kept and only alpha
                                // changes.
                                if (colorPixel.a != newAlphaValue)
                                {
                                    colorPixel.a = newAlphaValue;
                                    maskedSpriteTexture.SetPixel(Mathf.CeilToInt(newTextVector.x), Mathf.CeilToInt(newTextVector.y), colorPixel);
                                }
                            }
                        }
                    }
                }
                maskedSpriteTexture.Apply();
                break;
            default:
                break;
        }

    }
}
