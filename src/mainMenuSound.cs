using UnityEngine;

public class mainMenuSound : MonoBehaviour
{


    public static mainMenuSound instance = null;

	void OnEnable()
	{
        if (AppController.isMusic == true && GetComponent<AudioSource>().isPlaying == false)
		{
			GetComponent<AudioSource>().Play();
		}
        // Play runs before this check, so a duplicate may start, then be destroyed; the first
        // survives scene loads.
        if (instance != null && instance != this)
            Destroy(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
