using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reveals or erases a sprite where a nib object is dragged, by editing a writable copy of the
/// sprite texture.
/// </summary>
public class newColoring : MonoBehaviour
{
	public enum ACTION
	{
		APPEAR,
		DISAPPEAR

	}
	public enum SERVICE_TYPE
	{
		MONO_COLORING,
		PIXEL_COLORING
	}
	public enum WORK_ON
	{
		CLICK,
		DRAG
	}
	public Texture2D brushTexture;
	public WORK_ON workOn;
	public Texture2D originalSpriteTexture;
	public GameObject boundary;
	public Color[] colorValue;
	private GameObject nibObject;
	Vector3 nibScreenPosition;
	Vector3 ObjTouch;
	public ACTION action = ACTION.DISAPPEAR;
	public SERVICE_TYPE coloringType = SERVICE_TYPE.PIXEL_COLORING;
	Color color = new Color(0f, 0f, 0f, 0f); //set black
	public int stepSize = 1; //make sure stepSize is bigger than 0
	Sprite originalSprite;
	Texture2D maskedSpriteTexture;
	Color colorPixel;
	Color maskedPixel;
	Vector2 rectPositionMin;
	Color spritecolor;
	public static bool matchingDone = false;
	float newAlphaValue;
	Texture2D nugTexture;
	[HideInInspector] public Sprite tempSprite;
	Vector3 lastTouchMovePosition;
	bool started = false;
	Color[,] brushTextureColor;
	Color[] brushTextureColor1D;
	bool isDone = false;
	Color maskColor;
	bool isMaskColor;
	bool onPaintServicesFlag;
	Collider2D canvasCollider;
	bool isRemover_temporary;

	/// <summary>
	/// The collider stays off until setPaintServicesOn, so the canvas ignores touches until
	/// painting is switched on.
	/// </summary>
	void OnEnable()
	{
		canvasCollider = GetComponent<Collider2D>();
		canvasCollider.enabled = false;
		awake();
	}
	public void awake()
	{
		// Caches the brush as a 2D [x, y] grid; GetPixels returns rows bottom-up, so index y *
		// width + x is pixel (x, y).
		brushTextureColor1D = brushTexture.GetPixels();														//獲取所有顏色
		brushTextureColor = new Color[brushTexture.width, brushTexture.height];
		for (int y = 0; y < brushTexture.height; y++)
		{
			for (int x = 0; x < brushTexture.width; x++)
			{
				brushTextureColor[x, y] = brushTextureColor1D[y * brushTexture.width + x];                     //獲取顏色
			}
		}
		CreateDummySprite();
		//2d logic view
		Vector3 startPos = Camera.main.WorldToScreenPoint(transform.position);
		// Screen-space lower-left corner of the sprite, from its centre minus half its scaled
		// size; brush positions are measured from this corner.
		rectPositionMin = new Vector2(startPos.x - AppController.getMWidth(maskedSpriteTexture.width) / 2, startPos.y - AppController.getMHeight(maskedSpriteTexture.height) / 2);

		// APPEAR brushes alpha up to 1, DISAPPEAR brushes it down to 0.
		switch (action)
		{
			case ACTION.APPEAR:
				newAlphaValue = 1f;
				break;
			case ACTION.DISAPPEAR:
				newAlphaValue = 0f;
				break;
		}
	}
	/// <summary>
	/// Copies the original picture into the masked texture with every alpha at 0, so painting
	/// starts from an invisible picture while keeping its colours.
	/// </summary>
	void Alphareading()					//清除圖片
	{

		// Reads a rectangle the size of the masked texture, so originalSpriteTexture must be
		// readable and at least that large.
		Color[] pixels = originalSpriteTexture.GetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height);


		for (int i = 0; i < pixels.Length; i++)
		{
			pixels[i].a = 0; //set alpha color   
		}

		maskedSpriteTexture.SetPixels(0, 0, maskedSpriteTexture.width, maskedSpriteTexture.height, pixels);
		maskedSpriteTexture.Apply();

	}
	/// <summary>
	/// Replaces the renderer's sprite with one built on a writable ARGB32 copy, so painting never
	/// edits the shared source asset.
	/// </summary>
	public void CreateDummySprite()
	{

		originalSprite = GetComponent<SpriteRenderer>().sprite;
		Texture2D previousTexture = maskedSpriteTexture;

		int WperPixels = originalSpriteTexture.width;
		int HperPixels = originalSpriteTexture.height;

		// No mipmaps, so Apply only uploads the single level.
		maskedSpriteTexture = new Texture2D(WperPixels, HperPixels, TextureFormat.ARGB32, false);

		Color[] pixels = originalSprite.texture.GetPixels
				(0, 0, WperPixels, HperPixels);
		maskedSpriteTexture.SetPixels(pixels);
		maskedSpriteTexture.Apply();
		GetComponent<SpriteRenderer>().sprite = Sprite.Create
				(maskedSpriteTexture, originalSprite.rect,
				new Vector2(0.5f, 0.5f), 100);
		// The copy an earlier enable made, and its sprite, are released now that the new one shows.
		if (previousTexture != null)
		{
			if (originalSprite.texture == previousTexture)
			{
				Destroy(originalSprite);
			}
			Destroy(previousTexture);
		}
		// Must run after the new sprite is assigned, so an APPEAR picture shows fully transparent
		// on the first frame; DISAPPEAR starts from the visible copy and erases it.
		if (action == ACTION.APPEAR)
		{
			Alphareading();
		}
	}

	/// <summary>
	/// pIsRemover picks the erase path in PaintIt; pNibObj is the object whose position drives the
	/// brush.
	/// </summary>
	public void setPaintServicesOn(bool pIsRemover, GameObject pNibObj)
	{
		nibObject = pNibObj;
		isRemover_temporary = pIsRemover;
		onPaintServicesFlag = true;
		canvasCollider.enabled = true;
	}
	public void setPaintServicesOff()
	{
		onPaintServicesFlag = false;
		canvasCollider.enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Only touch 0 is read; CLICK responds to Began and DRAG to Moved.
		if (onPaintServicesFlag && Utility.isTouched())
		{
			if (Utility.getTouched_Phase2D(0) == TouchPhase.Began && workOn == WORK_ON.CLICK)
			{
				servicesOnClick();
			}
			else if (Utility.getTouched_Phase2D(0) == TouchPhase.Moved && workOn == WORK_ON.DRAG)
			{
				servicesOnDrag();
			}
		}
	}
	void servicesOnClick()
	{
		nibScreenPosition = Camera.main.WorldToScreenPoint(nibObject.transform.position);
		EatIt(nibScreenPosition);
	}
	/// <summary>
	/// Interpolates between the last and current nib positions so a fast drag leaves a continuous
	/// stroke instead of separate dabs.
	/// </summary>
	void servicesOnDrag()
	{
		nibScreenPosition = Camera.main.WorldToScreenPoint(nibObject.transform.position);

		// Paints only while the nib is over this object's collider; the last position is kept when
		// it leaves.
		if (Utility.is2dColliderFound_underWorldPositionVector2D(Camera.main.ScreenToWorldPoint(nibScreenPosition), GetComponent<Collider2D>()))
		{
			if (started)
			{
				float yDelta = nibScreenPosition.y - lastTouchMovePosition.y;
				float xDelta = nibScreenPosition.x - lastTouchMovePosition.x;

				// xDelta can be 0 here, giving an infinite gradient; the branch below checks
				// xDelta before the gradient is used.
				float gradient = yDelta / xDelta;
				float yIntercept = nibScreenPosition.y - gradient * nibScreenPosition.x;

				// Vertical stroke: step along y with x fixed.
				if (xDelta == 0.0f)
				{
					float xCurrent = lastTouchMovePosition.x;
					float yCurrent = lastTouchMovePosition.y;
					float xFinish = nibScreenPosition.x;
					float yFinish = nibScreenPosition.y;

					// Swaps the endpoints so the loop always counts upward.
					if (yCurrent > yFinish)
					{
						xFinish = lastTouchMovePosition.x;
						yFinish = lastTouchMovePosition.y;
						xCurrent = nibScreenPosition.x;
						yCurrent = nibScreenPosition.y;
					}

					PaintIt(new Vector2(xCurrent, yCurrent));
					// Starts one step past the first point because that point was painted just
					// above.
					for (int y = (int)yCurrent + stepSize; y <= (int)yFinish; y += stepSize)
					{
						PaintIt(new Vector2(xCurrent, y));
					}

				}
				else if (gradient > -1 && gradient < 1) //more like horizontal
				{
					float xCurrent = lastTouchMovePosition.x;
					float yCurrent = lastTouchMovePosition.y;
					float xFinish = nibScreenPosition.x;
					float yFinish = nibScreenPosition.y;

					if (xCurrent > xFinish)
					{
						xFinish = lastTouchMovePosition.x;
						yFinish = lastTouchMovePosition.y;
						xCurrent = nibScreenPosition.x;
						yCurrent = nibScreenPosition.y;
					}

					float y = yCurrent;
					// With stepSize 1 and x from 10 to 20, ten dabs are painted at x = 11..20.
					for (int x = (int)xCurrent + stepSize; x <= (int)xFinish; x += stepSize)
					{
						y = (gradient * x) + yIntercept;
						PaintIt(new Vector2(x, y));
					}
				}
				else //more like vertical
				{
					float xCurrent = lastTouchMovePosition.x;
					float yCurrent = lastTouchMovePosition.y;
					float xFinish = nibScreenPosition.x;
					float yFinish = nibScreenPosition.y;

					if (yCurrent > yFinish)
					{
						xFinish = lastTouchMovePosition.x;
						yFinish = lastTouchMovePosition.y;
						xCurrent = nibScreenPosition.x;
						yCurrent = nibScreenPosition.y;
					}

					PaintIt(new Vector2(xCurrent, yCurrent));
					float x = xCurrent;
					for (int y = (int)yCurrent + stepSize; y <= (int)yFinish; y += stepSize)
					{
						x += 1 / gradient * stepSize;
						PaintIt(new Vector2(x, y));
					}
				}
				// Kept as the start of the next segment, so consecutive drags join up.
				lastTouchMovePosition = nibScreenPosition;
				maskedSpriteTexture.Apply();
			}
			else
			{
				// First contact has no previous point, so only one dab is painted.
				started = true;
				lastTouchMovePosition = nibScreenPosition;
				PaintIt(new Vector2(nibScreenPosition.x, nibScreenPosition.y));
			}
		}
	}

	//操作
	void EatIt(Vector2 pTouchPos)
	{
		switch (action)
		{
			case ACTION.APPEAR:
				Vector2 pixelUV2 = new Vector2(pTouchPos.x - rectPositionMin.x, pTouchPos.y - rectPositionMin.y);

				for (int y = 0; y < brushTexture.width; y++)
				{
					for (int x = 0; x < brushTexture.height; x++)
					{
						Vector2 pixelPoint2 = new Vector2((AppController.getRWidth(pixelUV2.x) - brushTexture.width / 2) + y, (AppController.getRHeight(pixelUV2.y) - brushTexture.height / 2) + x);
						if (brushTextureColor[y, x].a == 1 && pixelPoint2.x < maskedSpriteTexture.width && pixelPoint2.x > 0 && pixelPoint2.y < maskedSpriteTexture.height && pixelPoint2.y > 0)
						{
							if (!isMaskColor)
							{
								colorPixel = originalSpriteTexture.GetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y));
								maskedPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y));
							}
							else
							{
								colorPixel = maskColor;
							}

							maskedSpriteTexture.SetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y), colorPixel);
						}
					}
				}

				maskedSpriteTexture.Apply();
				break;
			case ACTION.DISAPPEAR:
				pixelUV2 = new Vector2(pTouchPos.x - rectPositionMin.x, pTouchPos.y - rectPositionMin.y);

				for (int y = 0; y < brushTexture.width; y++)
				{
					for (int x = 0; x < brushTexture.height; x++)
					{
						Vector2 pixelPoint2 = new Vector2((AppController.getRWidth(pixelUV2.x) - brushTexture.width / 2) + y, (AppController.getRHeight(pixelUV2.y) - brushTexture.height / 2) + x);
						if (brushTexture.GetPixel(y, x).a == 1 && pixelPoint2.x < maskedSpriteTexture.width && pixelPoint2.x > 0 && pixelPoint2.y < maskedSpriteTexture.height && pixelPoint2.y > 0)
						{
							if (!isMaskColor)
							{
								colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y));
							}
							else
							{
								colorPixel = maskColor;
							}
							if (colorPixel.a != newAlphaValue)
							{

								colorPixel.a = newAlphaValue;

								maskedSpriteTexture.SetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y), colorPixel);
							}
						}
					}
				}

				maskedSpriteTexture.Apply();
				break;
		}
	}
	void DontDisAppearPreviousColour()
	{
		originalSprite = GetComponent<SpriteRenderer>().sprite;

		int WperPixels = originalSpriteTexture.width;
		int HperPixels = originalSpriteTexture.height;
		maskedSpriteTexture = new Texture2D
			(WperPixels, HperPixels, TextureFormat.ARGB32, false);

		Color[] pixels = originalSprite.texture.GetPixels
				(0, 0, WperPixels, HperPixels);
		if (action == ACTION.APPEAR)
		{
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i].a = 0;
			}
		}
		GetComponent<SpriteRenderer>().sprite = Sprite.Create
				(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100);
	}

	void PaintIt(Vector2 pTouchPos)
	{
		switch (action)
		{
			case ACTION.APPEAR:
				Vector2 pixelUV2 = new Vector2(pTouchPos.x - rectPositionMin.x, pTouchPos.y - rectPositionMin.y);

				// Brush is centred on the touch: the top-left offset is half the brush size.
				var X1 = AppController.getRWidth(pixelUV2.x) - brushTexture.width / 2;
				var Y1 = AppController.getRHeight(pixelUV2.y) - brushTexture.height / 2;

				int pX = Mathf.RoundToInt(X1);
				int pY = Mathf.RoundToInt(Y1);
				int p1X = pX + brushTexture.width;
				int p1Y = pY + brushTexture.height;

				// Clamps the start to 0 and the end to the texture size so GetPixels/SetPixels
				// stay in bounds at the edges.
				int pX_Out = Mathf.Clamp(pX, 0, pX);
				int pY_Out = Mathf.Clamp(pY, 0, pY);
				int p1X_Out = Mathf.Clamp(p1X, p1X, originalSpriteTexture.width);
				int p1Y_Out = Mathf.Clamp(p1Y, p1Y, originalSpriteTexture.height);


				// How far the brush was clipped at the left/bottom, used to read the matching part
				// of the brush texture.
				int xDisplay = pX_Out - pX;//先為0
				int yDisplay = pY_Out - pY;//先為0
				int pixelEndX = p1X_Out - pX_Out;
				int pixelEndY = p1Y_Out - pY_Out;
				// A brush wholly outside the texture, over the collider's margin, paints nothing.
				if (pixelEndX <= 0 || pixelEndY <= 0)
				{
					break;
				}


				Color[] pixels = new Color[pixelEndX * pixelEndY];

				// Remover in PIXEL_COLORING writes the original pixels with alpha 0, hiding the
				// area again.
				if (isRemover_temporary && coloringType == SERVICE_TYPE.PIXEL_COLORING)
				{
					pixels = getPixelArray_ChangeAlpha(originalSpriteTexture, pX_Out, pY_Out, pixelEndX, pixelEndY, 0.0f);
				}
				else if (coloringType == SERVICE_TYPE.PIXEL_COLORING)
				{
					var targetPixels_maskedSpriteTexture = maskedSpriteTexture.GetPixels(pX_Out, pY_Out, pixelEndX, pixelEndY);
					var nibPixels = brushTexture.GetPixels(xDisplay, yDisplay, pixelEndX, pixelEndY);
					pixels = originalSpriteTexture.GetPixels(pX_Out, pY_Out, pixelEndX, pixelEndY);

					// Where the nib is transparent, the current masked pixels are kept; elsewhere
					// the original picture shows through.
					pixels = getPixelArray_BrushSourceArea(pixels, nibPixels, targetPixels_maskedSpriteTexture);
				}
				// In this branch nothing calls Apply; the drag path calls it once per segment.
				maskedSpriteTexture.SetPixels(pX_Out, pY_Out, pixelEndX, pixelEndY, pixels); //set color
				break;

			case ACTION.DISAPPEAR:
				pixelUV2 = new Vector2(pTouchPos.x - rectPositionMin.x, pTouchPos.y - rectPositionMin.y);

				for (int y = 0; y < brushTexture.width; y++)
				{
					for (int x = 0; x < brushTexture.height; x++)
					{
						Vector2 pixelPoint2 = new Vector2((AppController.getRWidth(pixelUV2.x) - brushTexture.width / 2) + y, (AppController.getRHeight(pixelUV2.y) - brushTexture.height / 2) + x);
						// Only fully opaque brush pixels (alpha exactly 1) have any effect.
						if (brushTexture.GetPixel(y, x).a == 1 && pixelPoint2.x < maskedSpriteTexture.width && pixelPoint2.x > 0 && pixelPoint2.y < maskedSpriteTexture.height && pixelPoint2.y > 0)
						{
							if (!isMaskColor)
							{
								colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y));
							}
							else
							{
								colorPixel = maskColor;
							}
							// Skips pixels already at the target alpha, saving SetPixel calls.
							if (colorPixel.a != newAlphaValue)
							{

								colorPixel.a = newAlphaValue;

								maskedSpriteTexture.SetPixel(Mathf.CeilToInt(pixelPoint2.x), Mathf.CeilToInt(pixelPoint2.y), colorPixel);
							}
						}
					}
				}

				maskedSpriteTexture.Apply();
				break;
		}
	}

	Color[] getPixelArray_ChangeAlpha(Texture2D texture2D, int startX, int startY, int pWidth, int pHeight, float alpha)
	{
		Color[] targetPixels = texture2D.GetPixels(startX, startY, pWidth, pHeight);

		for (int j = 0; j < targetPixels.Length; j++)
		{
			targetPixels[j].a = alpha; //set alpha color   
		}

		return targetPixels;
	}

	Color[] getPixelArray_ChangeColor(Texture2D texture2D, int startX, int startY, int pWidth, int pHeight, float alpha)
	{
		Color[] targetPixels = texture2D.GetPixels(startX, startY, pWidth, pHeight);
		for (int j = 0; j < targetPixels.Length; j++)
		{
			targetPixels[j] = color;
		}

		return targetPixels;
	}



	/// <summary>
	/// All three arrays must be the same length and cover the same rectangle, since index j pairs
	/// them.
	/// </summary>
	Color[] getPixelArray_BrushSourceArea(Color[] pixels_TargetTexture, Color[] pixels_nibTexture, Color[] pixels_sourceTexture)
	{
		for (int j = 0; j < pixels_TargetTexture.Length; j++)
		{
			if (pixels_nibTexture[j].a == 0)
			{
				pixels_TargetTexture[j] = pixels_sourceTexture[j];
			}
		}
		return pixels_TargetTexture;
	}


	
}
