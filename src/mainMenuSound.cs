using UnityEngine;

public class mainMenuSound : MonoBehaviour
{


    public static mainMenuSound instance = null;

	void OnEnable()
	{
        if (AppController.isMusic == true && GetComponent<AudioSource>().isPlaying == false && (instance == null || instance == this))
		{
			GetComponent<AudioSource>().Play();
		}
        // Only the first plays; a duplicate is destroyed without playing, and the first survives
        // scene loads.
        if (instance != null && instance != this)
            Destroy(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
