using UnityEngine;

public class soundOnOff : MonoBehaviour {
	public GameObject soundObj;
	public Sprite on;
	public Sprite off;
	public static bool calledOnce;
	// Use this for initialization
	void Start () {
		// ApplyMusicSetting runs 0.2 s after Start. Until then soundObj is whatever the inspector set.
		Invoke("ApplyMusicSetting",0.2f);
	}


	/// <summary>
	/// Applies the stored AppController.isMusic to the shared music source and the icon. Its value
	/// is left unchanged.
	/// </summary>
	void ApplyMusicSetting()
	{
			soundObj = mainMenuSound.instance.gameObject;
			if (!AppController.isMusic)
			{
				AppController.isMusic = false;

				soundObj.GetComponent<AudioSource>().Stop();
				GetComponent<SpriteRenderer>().sprite = off;
			} else
			{
				AppController.isMusic = true;
				soundObj.GetComponent<AudioSource>().Play();
				GetComponent<SpriteRenderer>().sprite = on;
			}

	}

	// Update is called once per frame
	void Update () {
		if(Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
			// Each click flips the shared music flag and starts or stops the single music source.
			if (AppController.isMusic) {
				AppController.isMusic = false;

				soundObj.GetComponent<AudioSource>().Stop();
				GetComponent<SpriteRenderer>().sprite = off;
			} else {
				AppController.isMusic = true;
				soundObj.GetComponent<AudioSource>().Play();
				GetComponent<SpriteRenderer>().sprite = on;
			}
		}
	}
}
