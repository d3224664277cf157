using UnityEngine;

public class btnMusicClick : MonoBehaviour {
    SpriteRenderer sprendrer;
    public Sprite On;
    public Sprite Off;
    public GameObject bg;
    
	// Use this for initialization
	void Awake () 
    {
        
        sprendrer = GetComponent<SpriteRenderer>(); 
        if (AppController.isMusic)
        {
            sprendrer.sprite = On;
            bg.GetComponent<AudioSource>().GetComponent<AudioSource>().Play();
        }
        else
        {
            sprendrer.sprite = Off;
            bg.GetComponent<AudioSource>().GetComponent<AudioSource>().Stop();

        }
	}
	
	void Start () {
	}
    // Update is called once per frame
    void Update()
    {
        if (!AppController.isDialogue && !EscapeScript.isRatus)
        {
            if (Utility.isClicked_2D(GetComponent<Collider2D>())) {
                Utility.SoundPollInitCall();
                if (AppController.isMusic) {
                    sprendrer.sprite = Off;
                    AppController.isMusic = false;
                    bg.GetComponent<AudioSource>().GetComponent<AudioSource>().Stop();
                     
                }
                else {
                    sprendrer.sprite = On;
                    AppController.isMusic = true;
                    bg.GetComponent<AudioSource>().GetComponent<AudioSource>().Play();
                   
                }
                Utility.SoundPollInitCall();
            }
        }

        
    }
	
	
}
