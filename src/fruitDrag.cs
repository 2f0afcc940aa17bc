/*
 * Drags one of two fruit slices onto its matching eye, and starts the fruit animation once both
 * eyes are covered. A grab needs a touch that begins over this slice while the shared static gate
 * is clear; it saves the start, locks scrolling and, in spa mode, hides the eyelid. Touching its
 * own eye target hides the slice and shows its sprite on that eye. Release unlocks scrolling and
 * starts a one-second glide back, and the completion check runs when the glide ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class fruitDrag : MonoBehaviour {

	// Use this for initialization
	private bool detected = false;
	private bool isdragged=false;
	private bool islerp=false;

	private Vector3 initialPosition;
	private Vector2 offset;

	private float t=0;
    public GameObject Lfruit,Rfruit,fruitAnim,panel;
    public GameObject eylid;
    public GameObject eyeliner;
    public Sprite LfruitSpr,RfruitSpr;
    /// <summary>
    /// Static and shared by both slices: each marks its own eye as covered, and the finish check
    /// needs both.
    /// </summary>
    public static bool isRight=false,isLeft=false;
    public bool isLeftFruit,isSpa;
    /// <summary>
    /// Static grab gate: set on grab and cleared when the return ends, so only one slice moves at a
    /// time.
    /// </summary>
    public static bool myfirstTime = false;


	// Update is called once per frame
	void Update () {
        if (Utility.isTouched())
        {
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Began)
            {
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()) && (!myfirstTime))
                {
                    // The 0.8 lifts the slice: at (1, 2) with the touch at (1.5, 1.7), offset is
                    // (-0.5, 1.1), so the first drag frame puts it at (1, 2.8).
                    offset = new Vector2(gameObject.GetComponent<Transform>().position.x - Utility.getPositionVector2().x, gameObject.GetComponent<Transform>().position.y - Utility.getPositionVector2().y + .8f);
                    if (!myfirstTime)
                    {
                        initialPosition = transform.position;
                        myfirstTime= true;
                    }
                    detected = true;



                    if (isSpa == true)
                    {
                        eylid.GetComponent<SpriteRenderer>().enabled = false;
                        eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    panel.GetComponent<ScrollRect>().enabled = false;


                }
            }
            if (detected)
            {

                gameObject.GetComponent<Transform>().position = new Vector3((Utility.getPositionVector2().x + offset.x), Utility.getPositionVector2().y + offset.y, 90);
                

                // A left slice only fills Lfruit, with LfruitSpr, and a right slice only fills Rfruit,
                // with RfruitSpr.
                if (GetComponent<Collider2D>().bounds.Intersects(Lfruit.GetComponent<Collider2D>().bounds ) && isLeftFruit)
                {
                    // The hidden slice keeps following the touch until release.
                    GetComponent<SpriteRenderer>().enabled = false;
                    Lfruit.GetComponent<SpriteRenderer>().enabled = true;
                    Lfruit.GetComponent<SpriteRenderer>().sprite = LfruitSpr;
                    isLeft = true;
                }
                if(GetComponent<Collider2D>().bounds.Intersects(Rfruit.GetComponent<Collider2D>().bounds ) && !isLeftFruit)
                {
                    GetComponent<SpriteRenderer>().enabled = false;
                    Rfruit.GetComponent<SpriteRenderer>().enabled = true;
                    Rfruit.GetComponent<SpriteRenderer>().sprite = RfruitSpr;
                    isRight = true;
                }
               


               
				isdragged = true;

            }
            if (Utility.getTouched_Phase2D(0) == TouchPhase.Ended && detected)
            {
                detected = false;
                if ((!isLeft && !isRight) && (isSpa) )
                {
                    eylid.GetComponent<SpriteRenderer>().enabled = false;
                    eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                }
                // Scrolling comes back at release, before the glide back.
                panel.GetComponent<ScrollRect>().enabled = true;
                if (isdragged)
                {

                    islerp = true;

                    isdragged = false;


                }
                

            }
        }
        if (islerp&&!detected)
        {
			print ("Going Down");
            t += Time.deltaTime;
            if (t <= 1)
            {
                transform.position = new Vector3(Mathf.Lerp(transform.position.x, initialPosition.x, t), Mathf.Lerp(transform.position.y, initialPosition.y, t), 0);

            }
            else
            {
                myfirstTime = false;
                // The Animator check makes this run once: the first return that finds both eyes
                // covered enables fruitAnim, and later returns skip it.
                if(isLeft ==true && isRight == true)
                {
                    if (fruitAnim.GetComponent<Animator>().enabled == false)
                    {
                        if(ScrollSnapRect._currentPage == 5)
                        {
                            // Only on page five is a move to the next page scheduled, two seconds
                            // after the animation starts.
                            Invoke("ScrollerNextScreen",2f);
                        }
                        fruitAnim.GetComponent<Animator>().enabled = true;
                    }
                    if (isSpa == true)
                    {
                        eylid.GetComponent<SpriteRenderer>().enabled = false;
                        eyeliner.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                
                t = 0;
                islerp = false;

            }
        }


    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed page move.
    /// </summary>
    void ScrollerNextScreen()
    {
        ScrollSnapRect.moveScrollToRight = true;
    }
}
