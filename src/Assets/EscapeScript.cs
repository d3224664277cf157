/*
 * Shows the quit dialog and sets isRatus on any frame where Escape is down.
 */
using UnityEngine;

public class EscapeScript : MonoBehaviour {
    public static bool isRatus;
    public GameObject quitDialog;

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quitDialog.SetActive(true);
            isRatus = true;
        }
	}
}
