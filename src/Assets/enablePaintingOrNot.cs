/*
 * Each Awake after the first one (the static AppController.isFirstTime is cleared here) activates
 * every painting and deactivates deleteObjs.
 */
using UnityEngine;

public class enablePaintingOrNot : MonoBehaviour {
    public GameObject[] allPaintings;
    public GameObject[] deleteObjs;
	// Use this for initialization
	void Awake () {
        if (!AppController.isFirstTime)
        {
            for (int i = 0; i < allPaintings.Length; i++)
            {
                allPaintings[i].SetActive(true);
            }
		    for(int i=0;i<deleteObjs.Length;i++)
            {
                deleteObjs[i].SetActive(false);
            }
        }
        AppController.isFirstTime = false;
	}
	
	void Start () {
	}

	void Update () {
	}
}
