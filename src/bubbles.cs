/*
 * Each frame, toggles four particle objects from the x scale of four bubble pairs: bubble1/2 drive
 * particlesLeft, 3/4 particlesRight, 5/6 particlesUp and 7/8 particlesDown. A particle object
 * turns on when both bubbles of its pair reach 0.9 and turns off when both are at or below 0.5.
 */
using UnityEngine;

public class bubbles : MonoBehaviour
{
    public GameObject bubble1, bubble2, bubble3, bubble4, bubble5, bubble6, bubble7, bubble8, particlesLeft, particlesRight, particlesUp, particlesDown;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      // With bubble1 at 0.95 and bubble2 at 0.7, particlesLeft stays as it was; it turns on only
      // once bubble2 also reaches 0.9.
      if (bubble1.transform.localScale.x>= 0.9f)
        {
            if (bubble2.transform.localScale.x >= 0.9f)
            {
                particlesLeft.SetActive(true);
            }
            
        }
      else if(bubble1.transform.localScale.x <= 0.5f )
      {
            if (bubble2.transform.localScale.x <= 0.5f)
            {
                particlesLeft.SetActive(false);
            }

        }

        if (bubble3.transform.localScale.x >= 0.9f)
        {
            if (bubble4.transform.localScale.x >= 0.9f)
            {
                particlesRight.SetActive(true);
            }

        }
        else if (bubble3.transform.localScale.x <= 0.5f )
        {
            if (bubble4.transform.localScale.x <= 0.5f)
            {
                particlesRight.SetActive(false);
            }

        }
        if (bubble5.transform.localScale.x >= 0.9f )
        {
            if(bubble6.transform.localScale.x >= 0.9f)
            {
                particlesUp.SetActive(true);
            }

        }
        else if (bubble5.transform.localScale.x <= 0.5f)
        {
            if (bubble6.transform.localScale.x <= 0.5f)
            {
                particlesUp.SetActive(false);
            }

        }

        if (bubble7.transform.localScale.x >= 0.9f )
        {
            
            if (bubble8.transform.localScale.x >= 0.9f)
            {
                particlesDown.SetActive(true);
            }

        }
        else if (bubble7.transform.localScale.x <= 0.5f)
        {
            if (bubble8.transform.localScale.x <= 0.5f)
            {
                particlesDown.SetActive(false);
            }

        }
       
    }
}
