/*
 * Once enabled, counts stopTime seconds of game time, then deactivates its object. It first stops
 * the ParticleSystem unless isonClick is set.
 */
using UnityEngine;

public class particletime : MonoBehaviour
{

    private float tt;
    private bool TimeStart;
    public float stopTime;
    public bool isonClick;


    void Start()
    {
   
    }

    void OnEnable()
    {
        TimeStart = true;
        tt = 0;
    }
    void Update()
    {
        if (TimeStart)
        {
            tt += Time.deltaTime;

        }
        // OnEnable resets tt, so each reactivation waits the full stopTime again.
        if (tt >= stopTime)
        {
            tt = 0;
            if (!isonClick)
            {
                GetComponent<ParticleSystem>().Stop();
            }
            gameObject.SetActive(false);
        }
    }
}
