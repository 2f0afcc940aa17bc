/*
 * Loads the scene at build index 1 as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Messaging;
using UnityEngine.Networking;
public class SplashScript : MonoBehaviour
{

    FadePanel fadePanelScript;
    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
