/*
 * From Start on, swaps this Renderer's material every changeTiming seconds for a random entry of
 * fleeks.
 */
using UnityEngine;

public class parentParticles : MonoBehaviour
{
    public Material[] fleeks;
    public float changeTiming;
    void Start()
    {
        InvokeRepeating("ChangeMaterial", 0, changeTiming);
    }
    void ChangeMaterial()
    {
        GetComponent<Renderer>().material = fleeks[Random.Range(0, fleeks.Length)];
    }
}
