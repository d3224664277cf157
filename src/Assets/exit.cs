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
            else exitaloge();
        }

        
	}
    void exitaloge()
    {
        transform.parent.gameObject.SetActive(false);
       
    }
    void quit()
    {
        Application.Quit();
    }
}
