/*
 * Drags an item by touch and glides it back to where the grab started. A grab needs a touch that
 * begins over this collider while the shared static flag is clear. It saves the start and locks
 * the panel's ScrollRect; by option it also shows the shower, swaps eyelid for eyeliner, or shows
 * the non-shadow sprite. Release turns the shower and water particles off, reverses the spa swap
 * and starts the return, which unlocks scrolling when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class drag : MonoBehaviour {

    // Use this for initialization
    private bool detected = false;
    private bool isdragged = false;
    private bool islerp = false;

    private Vector3 initialPosition;
    private Vector2 offset;

    private float t = 0;

    public bool ishower;
    public bool isSpa;
    public bool isshadowObj;
    public GameObject shower, waterParticles;
    public GameObject panel;
    public GameObject eylid;
    public GameObject eyeliner;
    public Sprite shadowObj;
    public Sprite nonShadowObj;
    /// <summary>
    /// Static, so all drag items share it: no other drag can start until this one's return ends.
    /// </summary>
    public static bool notfirsttime=false;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Utility.isTouched())
        {
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began)
            {
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()) && (!notfirsttime))
                {
                    // The +1 lifts the item one unit above its rest spot on the first drag frame,
                    // since position becomes touch plus offset.
                    offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y + 1);
                    if (!notfirsttime)
                    {
                        initialPosition = transform.position;
                        notfirsttime = true;
                    }
                    detected =true;

                    panel.GetComponent<ScrollRect>().enabled = false;
                    if (ishower == true)
                        shower.SetActive(true);
                    if (isSpa == true)
                    {
                        eylid.GetComponent<SpriteRenderer>().enabled = true;
                        eyeliner.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    if (isshadowObj == true)
                        GetComponent<SpriteRenderer>().sprite = nonShadowObj;
                }


            }
            if (detected)
            {
                gameObject.GetComponent<Transform>().position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y,GetComponent<Transform>().position.z);
                isdragged = true;

            }
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended && detected)
            {
                detected = false;
                if (isSpa == true)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = false;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                }
                if (isdragged)
                {
                     islerp = true;

                    isdragged = false;


                }
                if (ishower == true)
                {
                    shower.SetActive(false);
                    waterParticles.SetActive(false);
                }


            }
        }
        if (islerp&&!detected)
        {
            t += Time.deltaTime*3;
            if (t <= 1)
            {
                // t grows at three times the frame time, so the return takes about a third of a
                // second, and the factor t/1.15 stays below about 0.87 per step; z is forced to 90
                // here.
                transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, t / 1.15f), Mathf.Lerp(transform.position.y, initialPosition.y, t / 1.15f), 90);

				// give the shadow obj

				if (isshadowObj && t>=0.2f) {
					// The shadow sprite comes back once t reaches 0.2, about 0.07 seconds into the
					// return.
					GetComponent<SpriteRenderer> ().sprite = shadowObj;
				}
            }
            else
            {
                notfirsttime = false;
                // Scrolling and new grabs resume only after the return completes, not at release.
                panel.GetComponent<ScrollRect>().enabled = true;
                t = 0;
                islerp = false;

            }
        }

	}
}
