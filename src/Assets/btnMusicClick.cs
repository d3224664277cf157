/*
 * Music on/off button. Awake matches the sprite and the bg AudioSource to AppController.isMusic,
 * and each click flips the flag, the sprite and playback together.
 */
using UnityEngine;

public class btnMusicClick : MonoBehaviour {
    SpriteRenderer spriteRenderer;
    public Sprite On;
    public Sprite Off;
    public GameObject bg;
    
	// Use this for initialization
	void Awake () 
    {
        
        spriteRenderer = GetComponent<SpriteRenderer>(); 
        if (AppController.isMusic)
        {
            spriteRenderer.sprite = On;
            bg.GetComponent<AudioSource>().Play();
        }
        else
        {
            spriteRenderer.sprite = Off;
            bg.GetComponent<AudioSource>().Stop();

        }
	}
	
	void Start () {
	}
    // Update is called once per frame
    void Update()
    {
        // Clicks are ignored while a dialogue is open or EscapeScript.isRatus is set, which is
        // when the quit dialog's buttons respond instead.
        if (!AppController.isDialogue && !EscapeScript.isRatus)
        {
            if (Utility.isClicked_2D(GetComponent<Collider2D>())) {
                Utility.SoundPollInitCall();
                if (AppController.isMusic) {
                    spriteRenderer.sprite = Off;
                    AppController.isMusic = false;
                    bg.GetComponent<AudioSource>().Stop();
                     
                }
                else {
                    spriteRenderer.sprite = On;
                    AppController.isMusic = true;
                    bg.GetComponent<AudioSource>().Play();
                   
                }
                Utility.SoundPollInitCall();
            }
        }

        
    }
	
	
}
