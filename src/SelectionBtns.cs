/*
 * Keeps only the scroller at index mynum active and shows uiSprite, unless cross.isDb is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class SelectionBtns : MonoBehaviour {
	public GameObject[] scrollers;
	public int mynum;
	public Image uiSprite;
	// Use this for initialization
	void Start () {
		
	}
	
	public void enableMyScroller () {
        if (!cross.isDb)
        {
            for (int i = 0; i < scrollers.Length; i++)
            {
                scrollers[i].SetActive(false);
            }

            uiSprite.enabled = true;
            // This has to come after the loop, because the loop turns this scroller off too.
            scrollers[mynum].SetActive(true);
        }
    }
}
