/*
 * Drags a tweezer tool out of a scroll panel over two eyebrow objects. While held, it follows the
 * touch with the non-shadow sprite and disables panel scrolling. Whenever mycol's bounds overlap
 * an eyebrow, that eyebrow is hidden and particle is moved to mycol and shown. On release, the
 * shadow sprite returns, particle stops and the tool snaps back to its start. In spa mode, eylid
 * is shown and eyeliner hidden during the drag. isFirstTime here belongs to each instance, unlike
 * the static flag in showerdraging.
 */
using UnityEngine;
using UnityEngine.UI;
public class tweazerdrag : MonoBehaviour
{
    bool detected;
    bool isdragged;
    /// <summary>
    /// This is captured at each drag start while isFirstTime is false. Release clears isFirstTime,
    /// so the next grab records the position again.
    /// </summary>
    Vector3 initialPosition;
    Vector2 offset;
    public GameObject mycol;
    public GameObject eyebrowleft;
    public GameObject eyebrowRight;
    public GameObject particle;
    public GameObject panel;
    public GameObject eylid;
    public GameObject eyeliner;
	bool islerp;
	float t;
	public Sprite shadowObj;
	public Sprite nonShadowObj;
	public bool isSpa;
	public bool isFirstTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Utility.isTouched())
        {
            // A drag starts only when the collider that OverlapPoint returns at the touch is this
            // object's own, so touches landing on other colliders are ignored.
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began && !isFirstTime && GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()))
            {
                // As in showerdraging, the extra +1 keeps the tool one unit above where it was
                // grabbed.
                offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y + 1);
				if (!isFirstTime) {
					isFirstTime=true;
					initialPosition = transform.position;
				}
                detected = true;
				panel.GetComponent<ScrollRect>().enabled = false;
				GetComponent<SpriteRenderer>().sprite = nonShadowObj;
                if (isSpa)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = true;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = false;
                }

            }
            if (detected)
            {
                gameObject.GetComponent<Transform>().position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, GetComponent<Transform>().position.z);
                isdragged = true;
                // The overlap test uses mycol's collider, not this object's, so the area that
                // removes eyebrows can differ from the area the player grabs.
                if (mycol.GetComponent<Collider2D>().bounds.Intersects(eyebrowleft.GetComponent<Collider2D>().bounds))
                {
                    eyebrowleft.SetActive(false);
                    particle.transform.position = mycol.transform.position;
                    particle.SetActive(true);
                }

                if (mycol.GetComponent<Collider2D>().bounds.Intersects(eyebrowRight.GetComponent<Collider2D>().bounds))
                {
					eyebrowRight.SetActive(false);
                    particle.transform.position = mycol.transform.position;
                    particle.SetActive(true);
                }


            }

            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended && detected)
            {
                detected = false;
                panel.GetComponent<ScrollRect>().enabled = true;
                if (isSpa)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = false;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                }
                // isdragged is set in the same frame as Began, so every release after a grab
                // restores the sprite and position.
                if (isdragged)
                {
                    isdragged = false;
					GetComponent<SpriteRenderer> ().sprite = shadowObj;
                    particle.SetActive(false);
					isFirstTime = false;
					transform.position = initialPosition;
                }

            }
        }

		// This eases toward initialPosition, using t / 1.5 as the fraction (at t = 0.75 it moves
		// half the remaining distance). After one second it snaps exactly and resets the sprite
		// and particle.
		if (islerp && !detected) {
			t += Time.deltaTime;
			if (t <= 1f) {

				transform.position = new Vector3 (Mathf.Lerp (transform.position.x, initialPosition.x, t / 1.5f), Mathf.Lerp (transform.position.y, initialPosition.y, t / 1.5f),0);
			} else {
                
                GetComponent<SpriteRenderer>().sprite = shadowObj;
                particle.SetActive(false);
                transform.position = initialPosition;
                t = 0;
                islerp = false;
			}
		}
    }
}
