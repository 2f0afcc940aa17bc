/*
 * Shared static state that other scripts read and write, plus helpers that convert between a
 * 720x1280 reference layout and the current screen size in pixels.
 */
using UnityEngine;

public class AppController : MonoBehaviour {
    public static bool isReadyToPaint = true;
    public static bool isMusic = true;
    public static bool isSound = true;
    public static GameObject shine;
    public static UnityEngine.Sprite eyebrow, eyeliner, eyeshadow, eyePatren, soapcolor;
    public static int paintColorSelected;
    public static bool isRemover;
    public static bool isEating;
    public static int isPurchased, inAppCoinsAdded;

    /// <summary>
    /// Converts a reference width to screen pixels: 360 on a 1080-wide screen is 50% of 1080, so
    /// the result is 540.
    /// </summary>
    public static float getMWidth(float pWidth)
    {
        float temp = (pWidth * 100) / 720;
        return ((temp / 100) * Screen.width);
    }

    public static float getMHeight(float pHeight)
    {
        float temp = (pHeight * 100) / 1280;
        return ((temp / 100) * Screen.height);
    }

    /// <summary>
    /// Inverse of getMWidth: 540 on a 1080-wide screen gives back 360.
    /// </summary>
    public static float getRWidth(float pWidth)
    {
        float temp = (pWidth * 100) / Screen.width;
        return ((temp / 100) * 720);
    }

    public static float getRHeight(float pHeight)
    {
        float temp = (pHeight * 100) / Screen.height;
        return ((temp / 100) * 1280);
    }
    internal static bool isInterStitial = false;
}
