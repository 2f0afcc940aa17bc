/*
 * Turns the Btns object on when EnableAnim is invoked.
 */
using UnityEngine;

public class nextAnim : MonoBehaviour {
    public GameObject Btns;
	
	void Start () {
	
	}
    void EnableAnim()
    {
        Btns.SetActive(true);
    }
}
