using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Messaging;
using UnityEngine.Networking;
public class splashGo : MonoBehaviour
{

    FadePanel fadePanelScript;

    
    // Use this for initialization
    void Start()
    {
        fadePanelScript = GameObject.Find("FadePanel").GetComponent<FadePanel>();
        // Fades to the scene at build index 1. An object named FadePanel must exist, or Find
        // returns null.
        fadePanelScript.LoadLevel(1);
            
        
    }

}
