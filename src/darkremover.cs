/*
 * Drags a remover tool by touch, and while its mycol collider overlaps the left or right sprite,
 * that sprite fades. A grab needs a touch that begins over this collider while the shared static
 * flag is clear. The grab saves the start position, swaps to the non-shadow sprite and locks the
 * panel's ScrollRect; in spa mode it also shows the eyelid over the eyeliner. Release reverses the
 * spa swap and starts a glide back to the start.
 */
using UnityEngine;
using UnityEngine.UI;
public class darkremover : MonoBehaviour {
    private bool detected = false;
    private bool isdragged = false;
    private bool islerp = false;

    private Vector3 initialPosition;
    private Vector2 offset;

    /// <summary>
    /// t is the return progress: it grows by three times the frame time, so the glide ends after
    /// about a third of a second.
    /// </summary>
    private float t=0f,tt=0f,ttt=0f;
    public GameObject left;
    public GameObject right;
    public GameObject mycol;
    public GameObject panel;
    public GameObject eylid;
    public GameObject eyeliner;
    bool isremovertouchLeft = false, isremovertouchRight = false;
    public bool isSpa;
    /// <summary>
    /// Static, so every darkremover shares it: set on grab and cleared only when a return ends, it
    /// keeps any instance from being grabbed in between.
    /// </summary>
    public static bool isFirstTime = false;
    public Sprite shadowObj;
    public Sprite nonshadowObj;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Utility.isTouched())
        {
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began)
            {
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()) && !isFirstTime)
                {
                    // Adding 1 to y lifts the tool on grab: with the tool at (0, 0) and the touch
                    // at (0.2, -0.3), offset is (-0.2, 1.3), so the first drag frame places it at
                    // (0, 1).
                    offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y + 1);
                    if (!isFirstTime)
                    {
                        initialPosition = transform.position;
                        isFirstTime = true;
                    }
                    detected = true;
                    GetComponent<SpriteRenderer>().sprite = nonshadowObj;
                    panel.GetComponent<ScrollRect>().enabled = false;
                    if (isSpa)
                    {
                        eylid.GetComponent<SpriteRenderer>().enabled = true;
                        eyeliner.GetComponent<SpriteRenderer>().enabled = false;
                    }


                }
            }
            if (detected)
            {
                gameObject.GetComponent<Transform>().position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, 90);

                isdragged = true;
                // Each frame of overlap takes 0.1 off alpha, so about ten frames clear an opaque
                // target; overlap is tested with mycol's bounds, not this object's.
                if (mycol.GetComponent<Collider2D>().bounds.Intersects(left.GetComponent<Collider2D>().bounds))
                {
                    if (left.GetComponent<SpriteRenderer>().color.a > 0)
                    {
                        left.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
                    }

                }
                if (mycol.GetComponent<Collider2D>().bounds.Intersects(right.GetComponent<Collider2D>().bounds))
                {
                    if (right.GetComponent<SpriteRenderer>().color.a > 0)
                    {
                        right.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
                    }

                }


            }
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended && detected)
            {
                isremovertouchLeft = false;
                isremovertouchRight = false;
                detected = false;
                if (isdragged)
                {
                    islerp = true;
                    isdragged = false;
                    GetComponent<SpriteRenderer>().sprite = shadowObj;

                }
                if (isSpa)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = false;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }

        if (!detected && islerp)
        {
            t += Time.deltaTime * 3f;
            if (t <= 1)
            {
                transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, t), Mathf.Lerp(transform.position.y, initialPosition.y, t), transform.position.z);

            }
            else
            {

                GetComponent<SpriteRenderer>().sprite = shadowObj;
                // The panel stays locked until here, so scrolling and new grabs resume only after
                // the tool is home.
                isFirstTime = false;

                panel.GetComponent<ScrollRect>().enabled = true;
                t = 0;
                islerp = false;
            }
        }

    }
}
