/*
 * Lets the player paint or erase this sprite with a brush texture. Awake caches the brush as a 2D
 * colour grid, swaps the renderer's sprite for an editable texture copy (transparent for APPEAR)
 * and records the sprite's lower-left corner on screen. Update follows the first touch over this
 * object's own collider. A click paints once per press. A drag joins the previous and current
 * positions with PaintIt calls spaced stepSize apart, so fast strokes leave no gaps. PaintIt
 * either copies a clipped block of colour through the brush and boundary alpha, or sets brushed
 * pixels to the target alpha.
 */
using UnityEngine;

public class AppearDisappearSpirite_Line_Box : MonoBehaviour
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
	/// Brush shape. In PaintIt's APPEAR branch any pixel with nonzero alpha takes paint; elsewhere
	/// only alpha exactly 1 counts.
	/// </summary>
	public Texture2D brushTexture;
	public ACTION action = ACTION.DISAPPEAR;
	public GameObject activator;
	public WORK_ON workOn;
	/// <summary>
	/// Screen-pixel spacing between PaintIt calls along a drag segment. It must be positive or the
	/// stepping loops in Update never advance.
	/// </summary>
	public int stepSize=1;
	private Sprite originalSprite;
	public Texture2D originalSpriteTexture;
	private Texture2D maskedSpriteTexture;
	private Color colorPixel;
	private Color maskedPixel;
	private Vector2 rectPositionMin;
	private Vector2 touchPos;


	Color color = new Color(0, 0, 0, 0);
	private Color spritecolor;
	float newAlphaValue;
	public GameObject nug;
	/// <summary>
	/// Its alpha decides where paint may land: PaintIt makes a pixel transparent wherever this
	/// texture is transparent.
	/// </summary>
	private Texture2D boundaryTexture;
	public bool isColor;
	/// <summary>
	/// Palette used when isColor is set, indexed by AppController.paintColorSelected.
	/// </summary>
	public Color[] colorValue;
	private Vector3 lastTouchMovePosition;
	private bool started;
	private Color[] brushTextureColor1D;
	private Color[,] brushTextureColor;
	private Color maskColor;
	private bool isMaskColor;
	private bool detected;
	
	void Awake ()
	{
		originalSpriteTexture= GetComponent<SpriteRenderer> ().sprite.texture;
		boundaryTexture =GetComponent<SpriteRenderer> ().sprite.texture;


		brushTextureColor1D = brushTexture.GetPixels ();
		brushTextureColor = new Color[brushTexture.width,brushTexture.height];
		
		for (int y=0; y<brushTexture.height; y++) {
			for (int x=0; x<brushTexture.width; x++) {
				// GetPixels returns rows from the bottom up, so pixel (x, y) is at y * width + x.
				// For example, in a 4-wide brush (1, 2) is entry 9.
				brushTextureColor [x, y] = brushTextureColor1D [(y * (brushTexture.width) + x)];
			}
		}
		
		
		CreateDummySprite ();
		
		
		
		
		Vector3 point = Camera.main.WorldToScreenPoint (transform.position);
		// Screen position of the sprite's lower-left corner: the sprite centre minus half the
		// texture size converted by AppController.getMWidth and getMHeight. PaintIt measures
		// touches from here.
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
	
	public void CreateDummySprite ()
	{
		originalSprite = GetComponent<SpriteRenderer> ().sprite;
	
		int textureWidth = originalSpriteTexture.width;
		int textureHeight = originalSpriteTexture.height;


		maskedSpriteTexture = new Texture2D (textureWidth, textureHeight, TextureFormat.ARGB32, false);
		
		Color[] pixels = originalSprite.texture.GetPixels (0, 0, textureWidth, textureHeight);
		
		if (action == ACTION.APPEAR) {
			for (int i = 0; i < pixels.Length; i++) {
				pixels [i].a = 0;
			}
		}
		
		
		maskedSpriteTexture.SetPixels (pixels);
		maskedSpriteTexture.Apply ();
		GetComponent<SpriteRenderer> ().sprite = Sprite.Create (maskedSpriteTexture, originalSprite.rect, new Vector2 (0.5f, 0.5f), 100);
	}
	
	
	
	
	void Update ()
	{	
		
		if (Utility.isTouched ()) {
			
			touchPos = Utility.getPositionVector2 ();
			
			// A click paints once. detected blocks further clicks until the touch ends, is
			// cancelled or stops.
			if (Utility.getTouched_Phase2D (0) == TouchPhase.Began && (workOn == WORK_ON.CLICK) && !detected) {
				Collider2D[] col = Physics2D.OverlapPointAll (touchPos);
				for (int i = 0; i < col.Length; i++) {
					if (col [i] == GetComponent<Collider2D> ()) {
						Debug.Log("I found you"+transform.name);
						PaintIt(new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
						detected = true;
						break;
					}
				}
			} else if (Utility.getTouched_Phase2D (0) == TouchPhase.Moved && (workOn == WORK_ON.DRAG)) {
				Collider2D[] col = Physics2D.OverlapPointAll (touchPos);
				for (int i = 0; i < col.Length; i++) {
					if (col [i] == GetComponent<Collider2D> () &&  AppController.isReadyToPaint ) {
						if (started) {
							
							float slopeY = (Input.mousePosition.y - lastTouchMovePosition.y);
							float slopeX = (Input.mousePosition.x - lastTouchMovePosition.x);
							// slopeX can be zero, giving an infinite or NaN slope. That case is
							// tested first below, so slope and c are only used when slopeX is not
							// zero.
							float slope = (slopeY / slopeX);
							float c = Input.mousePosition.y - slope * Input.mousePosition.x;
							// Vertical move: the points are ordered by y and painted every
							// stepSize pixels from the lower one to the upper one.
							if (slopeX == 0) {
								float firstX = lastTouchMovePosition.x;
								float firstY = lastTouchMovePosition.y;
								float secondX= Input.mousePosition.x;
								float secondY = Input.mousePosition.y;
								if (firstY > secondY) {
									secondX = lastTouchMovePosition.x;
									secondY = lastTouchMovePosition.y;
									firstX = Input.mousePosition.x;
									firstY = Input.mousePosition.y;
								}
								PaintIt(new Vector2 (firstX, firstY));
								for (int j = (int)firstY+stepSize; j <= (int)secondY; j+=stepSize) {
									
									PaintIt (new Vector2 ( firstX, j));
								}
							}else if (slope > -1 && slope < 1) {
								float firstX = lastTouchMovePosition.x;
								float firstY = lastTouchMovePosition.y;
								float secondX= Input.mousePosition.x;
								float secondY = Input.mousePosition.y;
								if (firstX > secondX) {
									secondX = lastTouchMovePosition.x;
									secondY = lastTouchMovePosition.y;
									firstX = Input.mousePosition.x;
									firstY = Input.mousePosition.y;
								}
								PaintIt(new Vector2 (firstX, firstY));
								float y = firstY;
								for (int j = (int)firstX+stepSize; j <= (int)secondX; j+=stepSize) {
									y = slope * j + c;
									
									PaintIt (new Vector2 ( j, y));
								}
							} else {
								float firstX = lastTouchMovePosition.x;
								float firstY = lastTouchMovePosition.y;
								float secondX= Input.mousePosition.x;
								float secondY = Input.mousePosition.y;
								if (firstY > secondY) {
									secondX = lastTouchMovePosition.x;
									secondY = lastTouchMovePosition.y;
									firstX = Input.mousePosition.x;
									firstY = Input.mousePosition.y;
								}
								PaintIt(new Vector2 (firstX, firstY));
								float x = firstX;
								for (int j = (int)firstY+stepSize; j <= (int)secondY; j+=stepSize) {
									x += 1 / slope * stepSize ;
									
									PaintIt (new Vector2 ( x, j));
								}
							}
							
							// Only the end point is kept, so the next frame's segment starts where
							// this one finished.
							lastTouchMovePosition = Input.mousePosition;
							
							maskedSpriteTexture.Apply (); 
						}  else {
							
							// The first sample of a stroke has no previous point, so it is painted
							// alone and stored as the start of the next segment.
							started = true;
							lastTouchMovePosition = Input.mousePosition;
							PaintIt (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
						}
						detected = true;
						break;
					}
				}	        
			} else if (Utility.getTouched_Phase2D (0) == TouchPhase.Ended || Utility.getTouched_Phase2D (0) == TouchPhase.Canceled) {
				if (detected) {
					// Clearing started keeps the next stroke from being joined to this stroke's
					// last point.
					started = false;
					detected = false;
				}
				
			}
			
			
			
		}
			
			
		else {
			detected = false;
		}
	}

	void PaintIt (Vector2 touchPos)
	{
		
		switch (action) {
		case ACTION.APPEAR: 
			
			Debug.Log("rectPositionMin "+rectPositionMin);
			Vector2 rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
			// Lower-left texture pixel of the brush: the touch offset from the sprite corner,
			// converted by AppController.getRWidth, minus half the brush size so the brush is
			// centred on the touch.
			Vector2 pixelMin=new Vector2(AppController.getRWidth(rectPos.x)-brushTexture.width/2 , AppController.getRWidth(rectPos.y)- brushTexture.height/2);
			
			int startX = Mathf.RoundToInt (pixelMin.x);
			int startY = Mathf.RoundToInt(pixelMin.y);
			
			int endX = startX + brushTexture.width;
			int endY = startY + brushTexture.height;
			
			// These clamps clip the brush to the texture: a negative start becomes 0, an end past
			// the texture is cut to its size, and other values are unchanged. For example, a
			// 32-wide brush starting at -5 gives maskStartX 0, brushTextureStartX 5 and maskWidth
			// 27.
			int maskStartX = Mathf.Clamp (startX, 0, startX);
			int maskStartY = Mathf.Clamp (startY, 0, startY);
			
			int maskEndX = Mathf.Clamp (endX, endX, originalSpriteTexture.width);
			int maskEndY = Mathf.Clamp (endY, endY, originalSpriteTexture.height);
			int brushTextureStartX = maskStartX - startX;
			int brushTextureStartY = maskStartY - startY;
			int maskWidth = maskEndX - maskStartX;
			
			int maskHeight = maskEndY - maskStartY;
			
			Color[] tempColor = new Color[maskWidth * maskHeight];
			
			if (!isColor) {
				tempColor = originalSpriteTexture.GetPixels (maskStartX, maskStartY, maskWidth, maskHeight);
			} else {
				for (int i = 0; i < tempColor.Length; i++) {
					tempColor[i]=colorValue[AppController.paintColorSelected];
				}
			}
			
			Color[]maskTemp=maskedSpriteTexture.GetPixels (maskStartX, maskStartY, maskWidth, maskHeight);
			Color[] brushTemp=brushTexture.GetPixels (brushTextureStartX, brushTextureStartY, maskWidth, maskHeight);
		Color[] boundaryTemp=boundaryTexture.GetPixels (maskStartX, maskStartY, maskWidth, maskHeight);
			// Where the brush is transparent the texture keeps its current colour, and elsewhere
			// it takes the new colour. Wherever the boundary is transparent the result is made
			// transparent, so paint stays inside the drawn shape.
			for (int i = 0; i < tempColor.Length; i++) {
				if (brushTemp[i].a==0){
					tempColor[i]=maskTemp[i];

				}
			if (boundaryTemp[i].a==0)tempColor[i].a=0;
			}
			maskedSpriteTexture.SetPixels (maskStartX, maskStartY, maskWidth, maskHeight, tempColor);
			maskedSpriteTexture.Apply ();
			break;
			
			
		
		case ACTION.DISAPPEAR:
			rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
			
			for (int x = 0; x < brushTexture.width; x++) {
				for (int y = 0; y < brushTexture.height; y++) {
					Vector2 pixel = new Vector2 (AppController.getRWidth (rectPos.x) - brushTexture.width / 2 + x, AppController.getRWidth (rectPos.y) - brushTexture.height / 2 + y);
					// Only fully opaque brush pixels that fall inside the texture, excluding row
					// and column 0, are changed.
					if (brushTexture.GetPixel (x, y).a == 1 && pixel.x < maskedSpriteTexture.width && pixel.x > 0 && pixel.y < maskedSpriteTexture.height && pixel.y > 0) {
						if (!isMaskColor) {
							colorPixel = maskedSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
						} else {
							colorPixel = maskColor;
						}
						if (colorPixel.a != newAlphaValue) {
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
	
	/// <summary>
	/// Per-pixel form of the brush stamp. APPEAR copies the source colour under every fully opaque
	/// brush pixel, reading the cached brushTextureColor grid instead of calling GetPixel.
	/// DISAPPEAR matches PaintIt.
	/// </summary>
	void EatIt (Vector2 touchPos)
	{
		
		switch (action) {
		case ACTION.APPEAR: 
			
			
			Vector2 rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
			
			for (int x = 0; x < brushTexture.width; x++) {
				for (int y = 0; y < brushTexture.height; y++) {
					Vector2 pixel = new Vector2 (AppController.getRWidth (rectPos.x) - brushTexture.width / 2 + x, AppController.getRWidth (rectPos.y) - brushTexture.height / 2 + y);
					if ( brushTextureColor [x, y].a == 1 && pixel.x < maskedSpriteTexture.width && pixel.x > 0 && pixel.y < maskedSpriteTexture.height && pixel.y > 0) {
						if (!isMaskColor) {
							colorPixel = originalSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
							maskedPixel = maskedSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
							
						} else {
							colorPixel = maskColor;
						}
						maskedSpriteTexture.SetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y), colorPixel);
					}
				}
			
			}
			maskedSpriteTexture.Apply ();
			break;
			
			
		
		case ACTION.DISAPPEAR:
			rectPos = new Vector2 (touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
			
			for (int x = 0; x < brushTexture.width; x++) {
				for (int y = 0; y < brushTexture.height; y++) {
					Vector2 pixel = new Vector2 (AppController.getRWidth (rectPos.x) - brushTexture.width / 2 + x, AppController.getRWidth (rectPos.y) - brushTexture.height / 2 + y);
					if (brushTexture.GetPixel (x, y).a == 1 && pixel.x < maskedSpriteTexture.width && pixel.x > 0 && pixel.y < maskedSpriteTexture.height && pixel.y > 0) {
						if (!isMaskColor) {
							colorPixel = maskedSpriteTexture.GetPixel (Mathf.CeilToInt (pixel.x), Mathf.CeilToInt (pixel.y));
						} else {
							colorPixel = maskColor;
						}
						if (colorPixel.a != newAlphaValue) {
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
	
	public void changeTexture()
	{
		// Re-reads the renderer's current sprite texture as both boundary and colour source. After
		// Awake this is the masked copy unless another sprite has been assigned.
		boundaryTexture =GetComponent<SpriteRenderer> ().sprite.texture;
		Debug.Log ( boundaryTexture.name);
		originalSpriteTexture= GetComponent<SpriteRenderer> ().sprite.texture;
	}
}
