/*
 * On a click, quits the application when isQuit is set, and otherwise deactivates this object's
 * parent, closing whatever it belongs to.
 */
using UnityEngine;

public class exit : MonoBehaviour {
    public bool isQuit;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        


        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            if (isQuit) quit();
            else exitDialog();
        }

        
	}
    void exitDialog()
    {
        transform.parent.gameObject.SetActive(false);
       
    }
    void quit()
    {
        Application.Quit();
    }
}
