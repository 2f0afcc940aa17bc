/*
 * Opens moreGameLink followed by Link when the 2D collider is clicked and isCollider is set.
 * moregameAnim pauses the Animator through a static flag, and Update re-enables it later.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour
{

	public string moreGameLink;
    public string Link;
    public bool isCollider;
	void Start ()
	{
	   
	}
	
    public static bool isAnimStoped;
    private float t;
	// Update is called once per frame
	void Update ()
	{
		if (Utility.isClicked_2D (GetComponent<Collider2D> ()) && isCollider==true)
		{
			MoreGameFunc ();
		}
        if (isAnimStoped)
        {
            // Counting at two-thirds of deltaTime, t reaches 5 after about 7.5 seconds of game
            // time.
            t += Time.deltaTime / 1.5f;
            if(t >= 5f)
            {
                GetComponent<Animator>().enabled = true;
                isAnimStoped = false;
                t = 0;
            }
        }
	}

	public void MoreGameFunc ()
	{
        Application.OpenURL (moreGameLink + Link);
	}

    void moregameAnim()
    {
        GetComponent<Animator>().enabled = false;
        isAnimStoped = true;
    }
}
