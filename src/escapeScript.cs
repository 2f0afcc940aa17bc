/*
 * On Escape, opens the exit dialog if isMainMenu, otherwise fades to scene levelNum through the
 * FadePanel on the object named FadePanel, looked up at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class escapeScript : MonoBehaviour {

    public GameObject rateDialogue, exitDialogue,MMBtn,moregameBtn;
    public bool isGP;
    public int levelNum;
   

	public bool isMainMenu ;
    private FadePanel fadePanelScript;
    void Start () {
        
        fadePanelScript = GameObject.Find("FadePanel").GetComponent<FadePanel>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isMainMenu)
			{
				exitDialogue.SetActive(true);
			}
			else
			{
				fadePanelScript.LoadLevel(levelNum);
			}
		}
	}
    
}
