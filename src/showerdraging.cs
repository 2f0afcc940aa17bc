/*
 * Lets the player drag this tool out of a scroll panel. While held, it follows the touch, shows
 * particles and stops the panel from scrolling. Overlapping colormask swaps mask for waterMask. On
 * release, painting is turned off through newColoring, paintbrushdrag.iscolor is cleared and the
 * tool snaps back. The static isfirstTime is shared by all instances, so no other instance can
 * begin a drag until the return finishes.
 */
using UnityEngine;
using UnityEngine.UI;
public class showerdraging : MonoBehaviour {
	bool detected;
	Vector3 initialPosition;
	public GameObject mask;
	public GameObject particles;
	public GameObject panel;
	public GameObject eylid;
	public GameObject eyeliner;

    public GameObject mynib;
	Vector2 offset;
	bool isdragged;
	bool islerp;
	float t;
	float tt;
	public GameObject colormask;
	public GameObject waterMask;
	public static bool isfirstTime;
	public bool isSpa;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Utility.isTouched()) {
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began&&!isfirstTime && GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()))
            {
                // The +1 on y holds the tool one unit above its grabbed point: with the tool at
                // (2,3) and a touch at (0,0), the offset is (2,4), so the tool moves up one unit
                // on the first move.
                offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y + 1);

                if (!isfirstTime)
                {
                    initialPosition = transform.position;
                    isfirstTime = true;
                }
                detected = true;
                if (isSpa)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = true;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = false;
                    colormask.GetComponent<newColoring>().setPaintServicesOn(true, mynib);

                }
                particles.SetActive(true);
                panel.GetComponent<ScrollRect>().enabled = false;
            }
			
			if (detected)
            {
                gameObject.GetComponent<Transform>().position = new Vector3(Utility.getPositionVector2().x + offset.x, Utility.getPositionVector2().y + offset.y, GetComponent<Transform>().position.z);
                isdragged = true;
               // This is checked on every dragged frame. Once waterMask is shown, it stays on
               // until release even if the tool moves off colormask.
               if(gameObject.GetComponent<Collider2D>().bounds.Intersects(colormask.GetComponent<Collider2D>().bounds))
                {
                    waterMask.SetActive(true);
                    mask.SetActive(false);

                }
			}
			if(Utility.getTouched_Phase2D(0)==TouchPhase.Ended && detected)
            {
                particles.SetActive(false);
                paintbrushdrag.iscolor = false;

				// isdragged is set in the same frame as Began, so any release after a valid grab
				// starts the return.
				if (isdragged ) {
					islerp = true;
					isdragged = false;
				}
				colormask.GetComponent<newColoring>().setPaintServicesOff();

				detected = false;
                waterMask.SetActive(false);
                if (isSpa)
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = false;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                }
				// Because of this snap, the lerp below starts at initialPosition. It mostly delays
				// clearing isfirstTime and re-enabling panel scrolling.
				transform.position = initialPosition;
			}
		}
		if (islerp && !detected) {
			// t grows by three per second, so the return phase lasts about a third of a second.
			// During it z is forced to 0.
			t += Time.deltaTime*3f;
			if (t <= 1f) {

				transform.position = new Vector3 (Mathf.Lerp (transform.position.x, initialPosition.x, t), Mathf.Lerp (transform.position.y, initialPosition.y, t),0);
			} else {


                isfirstTime = false;
                panel.GetComponent<ScrollRect>().enabled = true;
                t = 0;
				islerp = false;
			}
		}
	}
}
