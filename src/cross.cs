/*
 * Close button: isDb is true while its parent is active and is checked by blushOnSelection. A
 * click hides the parent and clears isDb and two Utility flags.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class cross : MonoBehaviour {
    public static bool isDb;
    GameObject myParent;
	void Awake()
	{
        myParent = transform.parent.gameObject;
        isDb = false;
    }
    private void OnEnable()
    {
        Debug.Log(myParent.name);
        if (myParent.activeInHierarchy)
        {
            isDb = true;
        }
    }
    void Update () {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            isDb = false;
            myParent.SetActive(false);
            Utility.isRewardAd = false;
            Utility.showNoNet = false;
        }
    }
}
