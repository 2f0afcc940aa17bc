/*
 * Plays a FadeIn on the first child's Animator, then loads a scene by build index one second
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadePanel : MonoBehaviour
{

    private int tempSceneIndex;
    Animator fadingPanelAnimator;

    void Awake()
    {

    }
    void Start()
    {
        fadingPanelAnimator = transform.GetChild(0).GetComponent<Animator>();

    }

    public void LoadLevel(int sceneName)
    {
        fadingPanelAnimator.SetTrigger("FadeIn");
        tempSceneIndex = sceneName;
        // Every pending load reads tempSceneIndex when it fires, so a second call within that
        // second decides the scene.
        Invoke("LoadScene", 1f);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(tempSceneIndex);
    }
}
