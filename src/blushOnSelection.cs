/*
 * When its collider is clicked and no cross panel is open, it disables that collider so it cannot
 * fire again. It then shows MyUi, starts myBrush's Animator, hides eyeUI, otherUi and otherBrush,
 * and shows otherBrushAnim.
 */
using UnityEngine;
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Collider2D))]
public class blushOnSelection : MonoBehaviour
{
    public GameObject eyeUI, otherUi, MyUi, myBrush, otherBrush,otherBrushAnim;
    public bool istextured;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            if (!cross.isDb)
            {
                GetComponent<Collider2D>().enabled = false;
                MyUi.SetActive(true);
                myBrush.GetComponent<Animator>().enabled = true;
                eyeUI.SetActive(false);
                otherUi.SetActive(false);
                otherBrush.SetActive(false);
                otherBrushAnim.SetActive(true);
            }
        }
    }
}
