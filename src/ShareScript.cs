/*
 * Shares a screenshot through the Android share sheet when this object's collider is clicked or
 * ShareBtnPress is called. A press hides ContentToHide and this sprite and shows ContentToShow. A
 * coroutine then captures the screen, plays the camera click, and opens a chooser for an
 * ACTION_SEND intent carrying the image and MessageToShow plus LinkToShare. isProcessing blocks
 * repeat presses until the coroutine sees the app regain focus and swaps both object sets back.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShareScript : MonoBehaviour
{
	public AudioClip cameraClick;
	public AudioSource audioSource;
	public GameObject[] ContentToShow;
	public GameObject[] ContentToHide;

	public string MessageToShow;
	public string LinkToShare;

	/// <summary>
	/// StartCoroutine runs the coroutine up to its first yield at once, so this flag is already
	/// true when ShareBtnPress returns.
	/// </summary>
	private bool isProcessing;
	private bool isFocus;

	void Update()
	{
       
		if (Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			ShareBtnPress();
        }
	}

	public void ShareBtnPress()
	{
		if (!isProcessing)
		{
			for (int i = 0; i < ContentToHide.Length; i++)
			{
				ContentToHide[i].SetActive(false);
				GetComponent<SpriteRenderer>().enabled = false;
			}
			for (int i = 0; i < ContentToShow.Length; i++)
			{
				ContentToShow[i].SetActive(true);
			}

			StartCoroutine(ShareScreenshot());
		}
	}

	IEnumerator ShareScreenshot()
	{
		isProcessing = true;

		// Waiting for the end of the frame lets the swapped content render before it is captured.
		yield return new WaitForEndOfFrame();

		// The second argument is the supersize factor, so the image is saved at twice the screen
		// resolution.
		ScreenCapture.CaptureScreenshot("screenshot.png", 2);
		audioSource.PlayOneShot(cameraClick);

		string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");

		// This real-time pause gives the capture time to be written before the intent points at
		// the file.
		yield return new WaitForSecondsRealtime(0.3f);

		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

			// Here put your desired msg and link to share you want to go with the screenshot.
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), MessageToShow + "\n\n" + LinkToShare);
			intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			// Here you can specify your desired title for the popup dialog to share screenshot.
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your new score");
			currentActivity.Call("startActivity", chooser);

			yield return new WaitForSecondsRealtime(1f);
		}

		// Focus is lost while the chooser is open. The scene is restored only after
		// OnApplicationFocus reports focus again.
		yield return new WaitUntil(() => isFocus);

		for (int i = 0; i < ContentToShow.Length; i++)
		{
			ContentToShow[i].SetActive(false);
		}
		for (int i = 0; i < ContentToHide.Length; i++)
		{
			ContentToHide[i].SetActive(true);
			GetComponent<SpriteRenderer>().enabled = true;
		}

		isProcessing = false;
	}

	void OnApplicationFocus(bool focus)
	{
		isFocus = focus;
	}
}
