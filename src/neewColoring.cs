/*
 * Reveals or erases a sprite under a dragged touch by painting into a private, writable copy of
 * its texture. On each enable the component caches the brush pixels, swaps the SpriteRenderer's
 * sprite for one built on that copy, and records the sprite's screen-space bottom-left corner;
 * APPEAR starts the copy transparent. During a drag, Update hit-tests the touch against the
 * object's collider and fills the gap between the last and current pointer positions with evenly
 * spaced brush stamps. PaintIt draws each stamp: APPEAR stamps write source pixels or a chosen
 * colour, and DISAPPEAR stamps change only alpha.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class neewColoring : MonoBehaviour
{
	/// <summary>
	/// APPEAR copies source pixels or a flat colour through the brush. DISAPPEAR only sets alpha to
	/// newAlphaValue.
	/// </summary>
	public enum ACTION { APPEAR, DISAPPEAR }
	public ACTION action = ACTION.DISAPPEAR;

	/// <summary>
	/// Update paints only when this is DRAG; with CLICK the component never paints from a touch.
	/// </summary>
	public enum WORK_ON { CLICK, DRAG }
	public WORK_ON workOn = WORK_ON.CLICK;

	/// <summary>
	/// Read with GetPixels, so it must be readable; its alpha selects which pixels a stamp touches:
	/// nonzero alpha for APPEAR in PaintIt, exactly 1 for DISAPPEAR.
	/// </summary>
	public Texture2D brushTexture;
	/// <summary>
	/// Source of revealed pixels and of the working copy's size; it must be readable too.
	/// </summary>
	public Texture2D originalSpriteTexture;

    public GameObject boundary;

    /// <summary>
    /// Spacing, in screen pixels along the stepped axis, between stamps that fill a drag segment;
    /// it must be positive or the fill loops in Update never end.
    /// </summary>
    public int stepSize = 1;

    public bool isColor;

    /// <summary>
    /// Palette indexed by AppController.paintColorSelected when isColor is set and APPEAR is not in
    /// remover mode.
    /// </summary>
    public Color[] colorValue;
    public GameObject touchPosObj;
    /// <summary>
    /// Added only to the first stamp of a shallow drag segment.
    /// </summary>
    public Vector2 paddingInTouchPosition;

    Sprite originalSprite;
	/// <summary>
	/// Working copy shown by the sprite; every stamp writes here, never into originalSpriteTexture.
	/// </summary>
	Texture2D maskedSpriteTexture;

    Color color = new Color(0, 0, 0, 0);
    Color colorPixel;

    Color spritecolor;

    Vector2 touchPos;

    /// <summary>
    /// Target alpha used by DISAPPEAR stamps: 1 for APPEAR, 0 for DISAPPEAR, set in awake.
    /// </summary>
    float newAlphaValue;

    Texture2D nugTexture;    

    [HideInInspector]
	public Sprite tempSprite;

    public static bool matchingDone;

    /// <summary>
    /// Screen position of the previous drag sample; each new segment is painted from here.
    /// </summary>
    Vector3 lastTouchMovePosition;

    Color maskedPixel;

    /// <summary>
    /// True after the first stamp of a drag, so later frames interpolate instead of stamping a
    /// single point.
    /// </summary>
    bool started;

    /// <summary>
    /// Brush pixels indexed [x, y], filled in awake from the row-major GetPixels array; EatIt reads
    /// it.
    /// </summary>
    Color[,] brushTextureColor;
    Color[] brushTextureColor1D;

    /// <summary>
    /// Screen-space bottom-left of the sprite, computed only on enable from the transform position
    /// at that moment.
    /// </summary>
    Vector2 rectPositionMin;

    bool isDone;

    Color maskColor;

    bool isMaskColor;

    /// <summary>
    /// Set when this object was hit during the current drag, so only that object stops its
    /// AudioSource when the touch ends.
    /// </summary>
    bool detected;

    /// <summary>
    /// Each enable rebuilds the brush cache, the working copy and the screen corner.
    /// </summary>
    private void OnEnable()
    {
        awake();
    }
    public void awake()
	{
		// GetPixels returns rows from the bottom up, so for a 4-wide brush index 6 becomes x 2, y
		// 1.
		brushTextureColor1D = brushTexture.GetPixels();
		brushTextureColor = new Color[brushTexture.width, brushTexture.height];
		for (int i = 0; i < brushTexture.height; i++)
		{
			for (int j = 0; j < brushTexture.width; j++)
			{
				brushTextureColor[j, i] = brushTextureColor1D[i * brushTexture.width + j];
			}
		}

        CreateDummySprite();

		Vector3 rectPosition = Camera.main.WorldToScreenPoint(transform.position);

		// Half the scaled texture size is subtracted from the pivot's screen position, matching
		// the centred pivot given to Sprite.Create.
		rectPositionMin = new Vector2(rectPosition.x - AppController.getMWidth(maskedSpriteTexture.width) / 2, rectPosition.y - AppController.getMHeight(maskedSpriteTexture.height) / 2);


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
    /// Overwrites the working copy with originalSpriteTexture's pixels at zero alpha, so APPEAR
    /// begins invisible while the source colours stay in place for stamps to raise.
    /// </summary>
    void Alphareading()
    {
        Color[] TotalColor = originalSpriteTexture.GetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height);
        for (int i = 0; i < TotalColor.Length; i++)
        {
            TotalColor[i].a = 0;
        }

        maskedSpriteTexture.SetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height, TotalColor);

        maskedSpriteTexture.Apply();
    }   
	public void CreateDummySprite()
	{
		// Reads whatever sprite is showing, which after a first enable is the copy made last time,
		// so a DISAPPEAR object keeps what was already erased.
		originalSprite = this.GetComponent<SpriteRenderer>().sprite;
		Texture2D previousTexture = maskedSpriteTexture;
		int tW = originalSpriteTexture.width;
		int tH = originalSpriteTexture.height;

		// Size comes from originalSpriteTexture; the showing sprite's texture must be readable and
		// at least this large for the GetPixels below.
		maskedSpriteTexture = new Texture2D(tW, tH, TextureFormat.RGBA32, false);
		Color[] pix = originalSprite.texture.GetPixels(0, 0, tW, tH);
		maskedSpriteTexture.SetPixels(pix);
		maskedSpriteTexture.Apply();
		// Centred pivot at 100 pixels per unit; the corner computed in awake depends on that
		// centring.
		this.GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100);
		// The copy an earlier enable made, and its sprite, are released now that the new one shows.
		if (previousTexture != null)
		{
			// The sprite is destroyed only if it sits on the old copy, so a sprite assigned from
			// elsewhere in the meantime is left alone.
			if (originalSprite.texture == previousTexture)
			{
				Destroy(originalSprite);
			}
			Destroy(previousTexture);
		}
        // Only APPEAR starts invisible; DISAPPEAR starts from the visible copy and erases it.
        if (action == ACTION.APPEAR)
        {
            Alphareading();
        }
    }

    void Update()
    {        
        // touchPos from Utility drives the collider hit test, while stamps use Input.mousePosition
        // in screen pixels.
        touchPos = Utility.getPositionVector2();
        if (Utility.isTouched() && paintbrushdrag.iscolor)
        {
            if (Utility.getTouched_Phase2D() == TouchPhase.Moved && workOn == WORK_ON.DRAG)
            {
                Collider2D[] col = Physics2D.OverlapPointAll(touchPos);
                for (int i = 0; i < col.Length; i++)
                {
                    // Either AppController.isReadyToPaint or AppController.isRemover lets this
                    // collider paint.
                    if ((col[i] == GetComponent<Collider2D>() && AppController.isReadyToPaint) || (col[i] == GetComponent<Collider2D>() && AppController.isRemover))
                    {  


                        if (started)
                        {
                            // calculate slope of last position and new position
                            float sX = (Input.mousePosition.y - lastTouchMovePosition.y);
                            // Despite the names, sX is the vertical change and sY the horizontal,
                            // so m is dy/dx; a zero sY gives an infinite or NaN m without
                            // throwing, and that case is tested first below.
                            float sY = (Input.mousePosition.x - lastTouchMovePosition.x);
                            float m = sX / sY;

                            // calculate verticle shift
                            float c = Input.mousePosition.y - m * Input.mousePosition.x;

                            if (sY == 0)
                            {
                                float x = lastTouchMovePosition.x;
                                float y = lastTouchMovePosition.y;

                                float eX = Input.mousePosition.x;
                                float eY = Input.mousePosition.y;

                                // Endpoints are swapped so the loop always walks upward.
                                if (y > eY)
                                {
                                    eX = lastTouchMovePosition.x;
                                    eY = lastTouchMovePosition.y;

                                    x = Input.mousePosition.x;
                                    y = Input.mousePosition.y;
                                }

                                PaintIt(new Vector2(x, y));
                                print("Mouse Position :: " + Input.mousePosition);

                                // Stamps at y + stepSize, y + 2·stepSize and so on up to eY; when
                                // both samples are equal only the single stamp above is drawn.
                                for (int y1 = (int)y + stepSize; y1 <= (int)eY; y1 += stepSize)
                                {
                                    PaintIt(new Vector2(x, y1));
                                }
                            }
                            else if (m > -1 && m < 1)
                            {
                                // Shallow segment, |m| < 1, stepped along x. Example: from (100,
                                // 50) to (110, 54), m = 0.4 and c = 10, so stamps fall at x = 100
                                // to 110 with y = 0.4x + 10, ending at (110, 54).
                                float x = lastTouchMovePosition.x;
                                float y = lastTouchMovePosition.y;

                                float eX = Input.mousePosition.x;
                                float eY = Input.mousePosition.y;

                                if (x > eX)
                                {
                                    eX = lastTouchMovePosition.x;
                                    eY = lastTouchMovePosition.y;

                                    x = Input.mousePosition.x;
                                    y = Input.mousePosition.y;
                                }

                                PaintIt(new Vector2(x + paddingInTouchPosition.x, y + paddingInTouchPosition.y));
                                print("Mouse Position :: " + Input.mousePosition);

                                float newY = y;
                                for (int x1 = (int)x + stepSize; x1 <= (int)eX; x1 += stepSize)
                                {
                                    newY = m * x1 + c;
                                    PaintIt(new Vector2(x1, newY));
                                }
                                
                            }
                            else
                            {
                                // Steep segment, |m| >= 1, stepped along y with x moving stepSize
                                // / m per row. Example: from (100, 50) to (102, 60), m = 5, so x
                                // grows by 0.2 each row and reaches 102 at y = 60.
                                float x = lastTouchMovePosition.x;
                                float y = lastTouchMovePosition.y;

                                float eX = Input.mousePosition.x;
                                float eY = Input.mousePosition.y;

                                if (y > eY)
                                {
                                    eX = lastTouchMovePosition.x;
                                    eY = lastTouchMovePosition.y;

                                    x = Input.mousePosition.x;
                                    y = Input.mousePosition.y;
                                }

                                PaintIt(new Vector2(x, y));

                                float newX = x;
                                for (int y1 = (int)y + stepSize; y1 <= (int)eY; y1 += stepSize)
                                {
                                    newX = newX + (1 / m) * stepSize;
                                    PaintIt(new Vector2(newX, y1));
                                }
                            }
                            // The next segment starts where this one ended.
                            lastTouchMovePosition = Input.mousePosition;

                            // APPEAR stamps only call SetPixels, so this upload makes them
                            // visible; DISAPPEAR stamps already applied inside PaintIt.
                            maskedSpriteTexture.Apply();
                        }
                        else
                        {
                            // First contact of a drag: one stamp and no interpolation; its APPEAR
                            // pixels are uploaded when the next segment calls Apply.
                            started = true;
                            lastTouchMovePosition = Input.mousePosition;
                            PaintIt(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        }
                        detected = true;
                        // At most one stamping pass per frame, even if the object appears several
                        // times in the overlap results.
                        break;
                    }
                }

            }
            else if (Utility.getTouched_Phase2D() == TouchPhase.Ended || Utility.getTouched_Phase2D() == TouchPhase.Canceled) {
                // Only an object hit during this drag resets its stroke and stops its sound.
                if (detected)
                {
                    GetComponent<AudioSource>().Stop();
                    started = false;
                    detected = false;
                }
            }
        }
        else
        {
            detected = false;
        }
        
    }
    
    /// <summary>
    /// Stamps the brush, centred on a screen position, into the working copy.
    /// </summary>
    void PaintIt(Vector2 touchPos)
    {
        #region Reading texture Pixels


        switch (action)
        {
            case ACTION.APPEAR:
                // Touch offset from the sprite's bottom-left, mapped to texture pixels by
                // AppController.getRWidth and getRHeight.
                Vector2 pixelPos = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
                Vector2 middlePixel = new Vector2(AppController.getRWidth(pixelPos.x) - brushTexture.width/2, AppController.getRHeight(pixelPos.y) - brushTexture.height/2);
                Vector2 EndPixel = new Vector2(AppController.getRWidth(pixelPos.x) + brushTexture.width / 2, AppController.getRHeight(pixelPos.y) + brushTexture.height / 2);


                int startX = Mathf.RoundToInt(middlePixel.x);
                int startY = Mathf.RoundToInt(middlePixel.y);

                int endX = startX + brushTexture.width;
                int endY = startY + brushTexture.height;

                // Clamp with max equal to the value acts as max(startX, 0): startX = -5 gives
                // controlX = 0 and controlX1 = 5, so the brush's first 5 columns are skipped.
                int controlX = Mathf.Clamp(startX, 0, startX);
                int controlY = Mathf.Clamp(startY, 0, startY);

                // Clamp with min equal to the value acts as min(endX, width): with width 256 and
                // endX 270 the region stops at column 256.
                int controlEndX = Mathf.Clamp(endX, endX, originalSpriteTexture.width);
                int controlEndY = Mathf.Clamp(endY, endY, originalSpriteTexture.height);

                int controlX1 = controlX - startX;
                int controlY1 = controlY - startY;

                int controlEndXX = controlEndX - controlX;
                int controlEndYY = controlEndY - controlY;
                // A brush wholly outside the texture, over the collider's margin, paints nothing.
                if (controlEndXX <= 0 || controlEndYY <= 0)
                {
                    break;
                }

                // Default-initialised to transparent black, which stays the value in remover mode
                // with isColor set.
                Color[] normalPixels = new Color[controlEndXX * controlEndYY];
                // Remover mode writes source pixels back at zero alpha, erasing the region.
                if (AppController.isRemover)
                {
                    if (!isColor)
                    {
                        normalPixels = originalSpriteTexture.GetPixels(controlX, controlY, controlEndXX, controlEndYY);

                        for (int i = 0; i < normalPixels.Length; i++)
                        {
                            normalPixels[i].a = 0f;
                        }
                    }
                }
                else
                {
                    if (!isColor)
                    {
                        normalPixels = originalSpriteTexture.GetPixels(controlX, controlY, controlEndXX, controlEndYY);
                    }
                    else
                    {
                        for (int i = 0; i < normalPixels.Length; i++)
                        {
                            normalPixels[i] = colorValue[AppController.paintColorSelected];
                        }
                    }
                }

                Color[] maskPixels = maskedSpriteTexture.GetPixels(controlX, controlY, controlEndXX, controlEndYY);

                // The brush is read through the same clipped window, offset by controlX1 and
                // controlY1, so its indices line up with maskPixels.
                Color[] maskBrushPixels = brushTexture.GetPixels(controlX1, controlY1, controlEndXX, controlEndYY);

                for (int i = 0; i < normalPixels.Length; i++)
                {
                    // Where the brush is fully transparent the current pixel is kept; any other
                    // brush alpha replaces the pixel outright, with no blending.
                    if (maskBrushPixels[i].a == 0f)
                    {
                        normalPixels[i] = maskPixels[i];
                    }
                }

                // No Apply here; Update uploads after each drag segment.
                maskedSpriteTexture.SetPixels(controlX, controlY, controlEndXX, controlEndYY, normalPixels);
                break;
            case ACTION.DISAPPEAR:
                // Walks every brush pixel and changes only the alpha of targets under fully opaque
                // brush pixels that lie strictly inside the texture bounds.
                pixelPos = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);

                for (int i = 0; i < brushTexture.width; i++)
                {
#region
                    for (int j = 0; j < brushTexture.height; j++)
                        {
                            Vector2 s = new Vector2(AppController.getRWidth(pixelPos.x) - brushTexture.width / 2 + i, AppController.getRHeight(pixelPos.y) - brushTexture.height / 2 + j);

                            if (brushTexture.GetPixel(i, j).a == 1f && s.x < maskedSpriteTexture.width && s.x > 0f && s.y < maskedSpriteTexture.height && s.y > 0f)
                            {
                                if (!isMaskColor)
                                {
                                    colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y));
                                }
                                else
                                {
                                    colorPixel = maskColor;
                                }

                                // The write is skipped when the alpha already matches, so repeated
                                // passes over an area cost no SetPixel.
                                if (colorPixel.a != newAlphaValue)
                                {
                                    colorPixel.a = newAlphaValue;
                                    maskedSpriteTexture.SetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y), colorPixel);
                                }
                            }
                        }
                    #endregion
                }

                // DISAPPEAR uploads per stamp, unlike APPEAR.
                maskedSpriteTexture.Apply();
                break;
        }
        #endregion
    }

    /// <summary>
    /// Per-pixel variant of PaintIt: APPEAR copies originalSpriteTexture, or maskColor when
    /// isMaskColor is set, wherever the cached brush alpha is exactly 1, and DISAPPEAR matches
    /// PaintIt's DISAPPEAR branch; both upload at the end of each stamp.
    /// </summary>
    void EatIt(Vector2 touchPos)
    {
        #region Reading texture Pixels


        switch (action)
        {
            case ACTION.APPEAR:
                Vector2 pixelPos = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
            
                for (int i = 0; i < brushTexture.width; i++)
                {
                    #region
                    for (int j = 0; j < brushTexture.height; j++)
                    {
                        Vector2 s = new Vector2(AppController.getRWidth(pixelPos.x) - brushTexture.width / 2 + i, AppController.getRHeight(pixelPos.y) - brushTexture.height / 2 + j);

                        if (brushTextureColor[i,j].a == 1f && s.x < maskedSpriteTexture.width && s.x > 0 && s.y < maskedSpriteTexture.height && s.y > 0)
                        {
                            if (!isMaskColor)
                            {
                                colorPixel = originalSpriteTexture.GetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y));
                                maskedPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y));                                
                            }
                            else
                            {
                                colorPixel = maskColor;
                            }

                            maskedSpriteTexture.SetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y), colorPixel);
                        }
                    }
                    #endregion
                }
                maskedSpriteTexture.Apply();
            break;
            case ACTION.DISAPPEAR:
                pixelPos = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);

                for (int i = 0; i < brushTexture.width; i++)
                {
#region
                    for (int j = 0; j < brushTexture.height; j++)
                    {
                        Vector2 s = new Vector2(AppController.getRWidth(pixelPos.x) - brushTexture.width / 2 + i, AppController.getRHeight(pixelPos.y) - brushTexture.height / 2 + j);

                        if (brushTexture.GetPixel(i, j).a == 1f && s.x < maskedSpriteTexture.width && s.x > 0f && s.y < maskedSpriteTexture.height && s.y > 0f)
                        {
                            if (!isMaskColor)
                            {
                                colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y));
                            }
                            else
                            {
                                colorPixel = maskColor;
                            }

                            if (colorPixel.a != newAlphaValue) {
                                colorPixel.a = newAlphaValue;
                                maskedSpriteTexture.SetPixel(Mathf.CeilToInt(s.x), Mathf.CeilToInt(s.y), colorPixel);
                            }
                        }
                    }
                    #endregion
                }

                maskedSpriteTexture.Apply();
                break;
        }
        #endregion
    }

    /// <summary>
    /// Builds a fresh working texture the size of originalSpriteTexture and shows a new centred
    /// sprite on it, reading the current sprite's pixels into pix and clearing their alpha for
    /// APPEAR; later stamps then target this texture.
    /// </summary>
    void DontDisAppearPreviousColour()
    {
        originalSprite = this.GetComponent<SpriteRenderer>().sprite;

        int tW = originalSpriteTexture.width;
        int tH = originalSpriteTexture.height;

        maskedSpriteTexture = new Texture2D(tW, tH, TextureFormat.RGBA32, false);
        Color[] pix = originalSprite.texture.GetPixels(0, 0, tW, tH);

        if (action == ACTION.APPEAR)
        {
            for (int i = 0; i < pix.Length; i++)
            {
                pix[i].a = 0;
            }
        }
        this.GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100);
    }
}
