/*
 * When AnimEndFunctions runs, it shows myObj and stops this Animator. It resets the brush's local
 * position (one of two spots chosen by isTextured) and its rotation, hides itself and re-enables
 * otherbase's collider.
 */
using UnityEngine;

public class brushAnim : MonoBehaviour
{
    public GameObject myObj,otherbase;
    public bool isTextured;
    void AnimEndFunctions()
    {
        myObj.SetActive(true);
        GetComponent<Animator>().enabled = false;
        if (isTextured)
        {
            transform.localPosition = new Vector2(.98f, -0.1f);
        }
        else
        {
            transform.localPosition = new Vector2(-0.75f, -.15f);
        }
        transform.eulerAngles = new Vector3(0, 0, 0);
        gameObject.SetActive(false);
        otherbase.GetComponent<Collider2D>().enabled = true;
    }
}
