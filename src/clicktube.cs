/*
 * On click, stores mysoap as the shared AppController.soapcolor. It then enables soapDrag's
 * Animator if soapAnim.isSoapFirstanim is set, and activates soapforAnim otherwise.
 */
using UnityEngine;
[RequireComponent(typeof(Collider2D))]

public class clicktube : MonoBehaviour
{
    public Sprite mysoap;
    public GameObject soapforAnim,soapDrag;

    void Start()
    {

    }

    void Update()
    {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            AppController.soapcolor = mysoap;
            if (soapAnim.isSoapFirstanim)
            {
                soapDrag.GetComponent<Animator>().enabled = true;
            }
            else
            {
                soapforAnim.SetActive(true);
            }
            
            
        }
    }
}
