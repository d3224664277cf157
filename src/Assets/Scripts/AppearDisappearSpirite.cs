/*
 * Lets a sponge object erase or reveal this sprite pixel by pixel. Awake replaces the renderer's
 * sprite with one built on an editable copy of its texture, which is fully transparent for APPEAR.
 * It also records where the sprite's lower-left corner sits on screen. Update watches the first
 * touch and, when it lands on the sponge's collider, passes the screen position to EatIt, which
 * stamps the opaque pixels of dummyTexture, centred on that point, into the copy. Click mode
 * stamps once per press and needs this sprite to overlap the sponge; drag mode stamps on every
 * moved frame.
 */
using UnityEngine;

public class AppearDisappearSpirite : MonoBehaviour
{
	public enum ACTION
	{
		APPEAR,
		DISAPPEAR
	}
	
	public enum WORK_ON
	{
		CLICK,
		DRAG
	}
	
	/// <summary>
	/// Brush shape: only pixels whose alpha is exactly 1 are stamped.
	/// </summary>
	public Texture2D dummyTexture;
	public ACTION action = ACTION.DISAPPEAR;
	public WORK_ON workOn;
	public GameObject spounge;
	
	private Sprite originalSprite;
	private Texture2D originalSpriteTexture;
	private Texture2D maskedSpriteTexture;
	private Color colorPixel;
	private Color maskedPixel;
	private Vector2 rectPositionMin;
	private Vector2 touchPos;
	private int pixelCount;
	Color color = new Color(0, 0, 0, 0);
	private Color spritecolor;
	float newAlphaValue;
	private Color maskColor;
	private bool isMaskColor;
	private bool detected;
	
	void Awake ()
	{
		pixelCount = 0;
		
		CreateDummySprite ();
		Vector3 point = Camera.main.WorldToScreenPoint (transform.position);
		// Screen position of the sprite's lower-left corner: its centre on screen minus half the
		// texture size as converted by AppController.getMWidth and getMHeight. EatIt subtracts
		// this from a touch to get an offset inside the sprite.
		rectPositionMin = new Vector2 (point.x - AppController.getMWidth (maskedSpriteTexture.width) / 2, point.y - AppController.getMHeight (maskedSpriteTexture.height) / 2);
		
		switch (action) {
		case ACTION.APPEAR:
			newAlphaValue = 1;
			break;
		case ACTION.DISAPPEAR:
			newAlphaValue = 0;
			break;
		}
	}
	
	void CreateDummySprite ()
	{
		originalSprite = GetComponent<SpriteRenderer> ().sprite;
		originalSpriteTexture = originalSprite.texture;
		
		int textureWidth = originalSpriteTexture.width;
		int textureHeight = originalSpriteTexture.height;
		
		maskedSpriteTexture = new Texture2D (textureWidth, textureHeight, TextureFormat.ARGB32, false);
		
		// GetPixels needs the source texture to be readable. EatIt edits the new copy, not the
		// shared asset.
		Color[] pixels = originalSprite.texture.GetPixels (0, 0, textureWidth, textureHeight);
		
		if (action == ACTION.APPEAR) {
			for (int i = 0; i < pixels.Length; i++) {
				pixels [i].a = 0;
			}
		}
		
		
		maskedSpriteTexture.SetPixels (pixels);
		maskedSpriteTexture.Apply ();
		// The centred pivot keeps the sprite centred on transform.position, which the half-size
		// corner calculation in Awake relies on.
		GetComponent<SpriteRenderer> ().sprite = Sprite.Create (maskedSpriteTexture, originalSprite.rect, new Vector2 (0.5f, 0.5f), 100);
	}
	
	
	
	
	void Update ()
	{	
		
		if (Utility.isTouched ()) {
			
			touchPos = Utility.getPositionVector2 ();
			
			// detected blocks further clicks until the touch ends or is lost, so one press stamps
			// at most once.
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Began && (workOn == WORK_ON.CLICK) && !detected) {
				Collider2D[] col = Physics2D.OverlapPointAll (touchPos);
				for (int i = 0; i < col.Length; i++) {
					if (col [i] == spounge.GetComponent<Collider2D> ()) {
						// The sponge must be under the finger and also overlap this sprite.
						// detected is set even when they don't overlap, so a miss still uses up
						// the press.
						if (GetComponent<Collider2D> ().bounds.Intersects (spounge.GetComponent<Collider2D> ().bounds)) {	
							EatIt(new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
						}
						detected = true;
						break;
					}
				}
			} else if (Utility.getTouched_Phase2D (0) == TouchPhase.Moved && (workOn == WORK_ON.DRAG)) {
				Collider2D[] col = Physics2D.OverlapPointAll (touchPos);
				for (int i = 0; i < col.Length; i++) {
					if (col [i] == spounge.GetComponent<Collider2D> ()) {
						EatIt(new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
						detected = true;
						break;
					}
				}	       
			} else if (Utility.getTouched_Phase2D (0) == TouchPhase.Ended || Utility.getTouched_Phase2D (0) == TouchPhase.Canceled) {
				if (detected) {
					detected = false;
				}
				
			}
			
			
			
		}
			
			
		else {
			detected = false;
		}
		if (pixelCount >= 107100) {
			
		}
	}
	
	void EatIt (Vector2 touchPos)
	{
		switch (action) {
		case ACTION.APPEAR: 
			Vector2 rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
		
			for (int x = 0; x < dummyTexture.width; x++) {
				for (int y = 0; y < dummyTexture.height; y++) {
					// This is the texture pixel under brush pixel (x, y): the touch offset
					// converted with AppController.getRWidth, minus half the brush so the brush is
					// centred on the touch. For example, a 32-wide brush at converted offset 100
					// covers columns 84 to 115.
					Vector2 pixel = new Vector2 (AppController.getRWidth (rectPos.x) - dummyTexture.width / 2 + x, AppController.getRWidth (rectPos.y) - dummyTexture.height / 2 + y);
				
					if (dummyTexture.GetPixel (x, y).a == 1 && pixel.x < maskedSpriteTexture.width && pixel.x > 0 && pixel.y < maskedSpriteTexture.height && pixel.y > 0) {
						if (!isMaskColor) {
							colorPixel = originalSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
							maskedPixel = maskedSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
							
						} else {
							colorPixel = maskColor;
						}
						// Only pixels that are visible in the original and differ from the copy
						// are written and counted.
						if (colorPixel.a != 0 && maskedPixel != colorPixel) {
							pixelCount++;
							maskedSpriteTexture.SetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y), colorPixel);

						}
					}
				}
			
			}
			maskedSpriteTexture.Apply ();
			break;
			
			
		
		case ACTION.DISAPPEAR:
			rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
			
			for (int x = 0; x < dummyTexture.width; x++) {
				for (int y = 0; y < dummyTexture.height; y++) {
					Vector2 pixel = new Vector2 (AppController.getRWidth (rectPos.x) - dummyTexture.width / 2 + x, AppController.getRWidth (rectPos.y) - dummyTexture.height / 2 + y);
					if (dummyTexture.GetPixel (x, y).a == 1 && pixel.x < maskedSpriteTexture.width && pixel.x > 0 && pixel.y < maskedSpriteTexture.height && pixel.y > 0) {
						if (!isMaskColor) {
							colorPixel = maskedSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
						} else {
							colorPixel = maskColor;
						}
						// Pixels already at the target alpha are left alone, so pixelCount counts
						// each erased pixel once.
						if (colorPixel.a != newAlphaValue) {
							pixelCount++;
							colorPixel.a = newAlphaValue;
							maskedSpriteTexture.SetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y), colorPixel);
						}
					}
				}
			}
			maskedSpriteTexture.Apply ();
			break;
		}
	
	}
}
