/*
 * While the left mouse button is held, places clickOnParticle at the pointer and shows it. A timer
 * then hides it once more than 0.5 seconds have passed.
 */
using UnityEngine;
[RequireComponent(typeof(Collider2D))]

public class clickParticles : MonoBehaviour
{
    public GameObject clickOnParticle;
    private Vector3 newPosition;

    private bool isClicked;
    float t;
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if(clickOnParticle != null)
            {
                var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // ScreenToWorldPoint on the mouse position gives the camera's depth, so z is set
                // to this object's.
                pos.z = transform.position.z;

                clickOnParticle.transform.position = pos;
                clickOnParticle.SetActive(true);
                isClicked = true;
            }
            
        }
        if (isClicked)
        {
            t += Time.deltaTime;
            if(t > 0.5f)
            {
                clickOnParticle.SetActive(false);
                t = 0f;
                isClicked = false;
            }
        }
    }
}
