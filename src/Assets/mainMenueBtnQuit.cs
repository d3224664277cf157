/*
 * Quits the application on click, only while EscapeScript.isRatus is set and no dialogue is open.
 */
using UnityEngine;

public class mainMenueBtnQuit : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()) && !AppController.isDialogue && EscapeScript.isRatus)
        {
            Utility.SoundPollInitCall();
            Application.Quit();

        }
	}
}
