/*
 * On a click on its 2D collider, shows myUi and hides notmyUi. With isJewelery set, it also checks
 * ScrollSnapRect's current page each frame to choose which otherui entries to hide.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class lensSelec : MonoBehaviour
{

    public GameObject myUi;
    public GameObject notmyUi;
    public GameObject[] otherui;

    public bool isJewelery;

    private int count;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            myUi.SetActive(true);
            notmyUi.SetActive(false);
            if (isJewelery)
            {
                // A click beyond page 0 shows otherui[4]. Since count is at least 1 right after
                // the increment, the inner test passes on every such click.
                if (ScrollSnapRect._currentPage > 0)
                {
                    count += 1;
                    if (count >= 1)
                    {
                        otherui[4].SetActive(true);
                    }
                }
            }
        }

        if (isJewelery)
        {
            // A page below 1 hides entries 2 and 3. A page above 0 hides entries 0 and 1. otherui
            // needs at least five entries.
            if (ScrollSnapRect._currentPage < 1)
            {
                otherui[2].SetActive(false);
                otherui[3].SetActive(false);
            }
            if (ScrollSnapRect._currentPage > 0)
            {
                otherui[0].SetActive(false);
                otherui[1].SetActive(false);
            }
        }
    }
}
