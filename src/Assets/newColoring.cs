/*
 * Lets the player paint or erase a sprite by touch, editing a writable copy of its texture that
 * the SpriteRenderer shows. awake caches the source texture and the brush, builds the copy and
 * finds the sprite's bottom-left corner on screen. The copy is transparent for APPEAR and a full
 * copy for DISAPPEAR. Update hit-tests each touch against this collider and passes screen
 * positions to PaintIt: once per touch in CLICK mode, or along the line between successive points
 * in DRAG mode. Static AppController flags choose painting or erasing and the palette colour.
 */
using UnityEngine;
using System;
using System.IO;
using Object = UnityEngine.Object;

public class newColoring : MonoBehaviour {
	
    /// <summary>
    /// Brush shape: a stamp touches only pixels where this texture's alpha is nonzero (exactly 1 in
    /// the DISAPPEAR branch).
    /// </summary>
    public Texture2D brushTexture;
    /// <summary>
    /// Replaces brushTexture as the stamp shape in the APPEAR branch while AppController.isRemover
    /// is set. It is read at the same offsets, so it must be at least as large as brushTexture.
    /// </summary>
    public Texture2D RubberTexture;
    public ACTION action = ACTION.DISAPPEAR;
    public WORK_ON workOn = WORK_ON.CLICK;
    Sprite originalSprite;
    /// <summary>
    /// Colour source, taken from the starting sprite in awake and from the renderer's sprite in
    /// changeTexture. Its size fixes the copy's size and the clamp limits in PaintIt.
    /// </summary>
    public Texture2D originalSpriteTexture;
    /// <summary>
    /// Editable copy shown on screen. Stamps write here but only appear after Apply.
    /// </summary>
    Texture2D maskedSpriteTexture;
    Color color = new Color(0f,0f,0f,0f);
    Color colorPixel;
    Color maskedPixel;
    /// <summary>
    /// Screen position of the sprite's bottom-left corner, subtracted from touch positions before
    /// they become texture pixels.
    /// </summary>
    Vector2 rectPositionMin;
	
	
    Vector2 touchPos;
    Color spritecolor;
    /// <summary>
    /// Alpha the DISAPPEAR branches write: 1 for APPEAR, 0 for DISAPPEAR, set in awake.
    /// </summary>
    float newAlphaValue;
    /// <summary>
    /// Spacing in screen pixels between the stamps interpolated along a drag segment.
    /// </summary>
    public int stepSize = 1;
    Texture2D boundaryTexture;
    public GameObject boundary;
    public bool isColor;
    /// <summary>
    /// Palette indexed by AppController.paintColorSelected, which must be a valid index into it.
    /// </summary>
    public Color[] colorValue;
    public Sprite tempSprite;

    /// <summary>
    /// With started false, the next Moved touch only records its position. Once started is true,
    /// each Moved touch draws from this point to the new one.
    /// </summary>
    Vector3 lastTouchMovePosition;
    bool started = false;
    public GameObject activator;
    Color[] brushTextureColor1D;
    /// <summary>
    /// Brush pixels indexed [x, y], read by EatIt.
    /// </summary>
    Color[, ] brushTextureColor;
    Color maskColor;
    bool isMaskColor = false;


    /// <summary>
    /// Set once this object has taken the current touch. It blocks repeated CLICK stamps until the
    /// touch ends or no touch is present.
    /// </summary>
    bool detected = false;
    /// <summary>
    /// action to be perfrom by this fuction
    /// </summary>
    public enum ACTION
    {
        APPEAR,
        DISAPPEAR,
    }

    public enum WORK_ON
    {
        CLICK,
        DRAG,
    }
    void Awake()
    {
      
         // Captured before awake swaps the renderer's sprite for the editable copy.
         tempSprite = GetComponent<SpriteRenderer>().sprite;
         awake();
    }
    public void awake()
    {

        originalSpriteTexture = tempSprite.texture;
        AppController.isReadyToPaint = true;
        boundaryTexture = boundary.GetComponent<SpriteRenderer>().sprite.texture;
        brushTextureColor1D = brushTexture.GetPixels();
        brushTextureColor = new Color[brushTexture.width, brushTexture.height];
        // GetPixels returns rows from the bottom, left to right. For a 4-pixel-wide brush, pixel
        // (x 1, y 2) sits at index 2*4+1 = 9.
        for (int i = 0; i < brushTexture.height; i++)
        {
            for (int j = 0; j < brushTexture.width; j++)
            {
                brushTextureColor[j, i] = brushTextureColor1D[i * brushTexture.width + j];
            }
        }

        CreateDummySprite();
        // The texture size is scaled to screen size and halved, because the copied sprite's pivot
        // is its centre, which sits at the object's position.
        Vector3 point = Camera.main.WorldToScreenPoint(transform.localPosition);
        rectPositionMin = new Vector2(point.x - AppController.getMWidth(maskedSpriteTexture.width) / 2, point.y - AppController.getMHeight(maskedSpriteTexture.height) / 2);
        switch (action)
        {
            case ACTION.APPEAR:

                newAlphaValue = 1;
                break;
            case ACTION.DISAPPEAR:


                newAlphaValue = 0;
                break;
        }

    }

    public void CreateDummySprite()
    {


        // The pixels are copied from the renderer's current sprite, but sized by
        // originalSpriteTexture.
        originalSprite = GetComponent<SpriteRenderer>().sprite;

        int dummyTextureWidth = originalSpriteTexture.width;
        int dummyTextureHeight = originalSpriteTexture.height;
        maskedSpriteTexture = new Texture2D(dummyTextureWidth, dummyTextureHeight, TextureFormat.ARGB32, false);
        Color[] pixel = originalSprite.texture.GetPixels(0, 0, dummyTextureWidth, dummyTextureHeight);
		// APPEAR starts from the source's colours with alpha 0, so painting fills in an invisible
		// picture; DISAPPEAR starts fully visible.
		if(  action ==ACTION.APPEAR)
        for (int i = 0; i < pixel.Length; i++)
        {
            pixel[i].a = 0;
        }
        maskedSpriteTexture.SetPixels(pixel);
        maskedSpriteTexture.Apply();

        //Create dummy sprite
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);


    }
	

    void Update()
    {
            if (Utility.isTouched())
            {
                touchPos = Utility.getPositionVector2();
                

                if (Utility.getTouched_Phase2D(0) == TouchPhase.Began && workOn == WORK_ON.CLICK && !detected)
                {
                    
                    // Physics2D.OverlapPointAll takes world coordinates, so the Utility position
                    // is used for the hit test. PaintIt instead gets screen pixels from
                    // Input.mousePosition.
                    Collider2D[] overlapped = Physics2D.OverlapPointAll(touchPos);

                    for(int i=0;i<overlapped.Length;i++)
                        if (overlapped[i]== GetComponent<Collider2D>())
                        {
                            Debug.Log("I found you"+transform.name);
                            // The APPEAR branch of PaintIt does not call Apply itself, so it is
                            // applied here.
                            PaintIt(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            maskedSpriteTexture.Apply();
                            detected = true;
                            break;
                        }
                }


                else if ((Utility.getTouched_Phase2D(0) == TouchPhase.Moved) && workOn == WORK_ON.DRAG)
                {
                    
                    // A drag paints when either AppController.isReadyToPaint or
                    // AppController.isRemover is set and this collider is under the touch.
                    Collider2D[] overlapped = Physics2D.OverlapPointAll(touchPos);

                    for (int i = 0; i < overlapped.Length; i++)
                        if ((overlapped[i] == GetComponent<Collider2D>() && AppController.isReadyToPaint) || (overlapped[i] == GetComponent<Collider2D>() && AppController.isRemover))
                        {
                            if (started)
                            {
                                if (AppController.isMusic)
                                    GetComponent<AudioSource>().Play();
                                // Line through the previous and current points: y = slope * x +
                                // cValue.
                                float mY = Input.mousePosition.y - lastTouchMovePosition.y;
                                float mX = Input.mousePosition.x - lastTouchMovePosition.x;
                                float slope = mY / mX;
                                float cValue = Input.mousePosition.y - slope * Input.mousePosition.x;
                                // Must be tested first: when mX is 0, float division gives an
                                // infinite or NaN slope, and the range test below would send the
                                // segment to the steep branch. Here one stamp is placed per
                                // stepSize of y at a fixed x.
                                if (mX == 0)
                                {
                                    float minX = lastTouchMovePosition.x;
                                    float minY = lastTouchMovePosition.y;
                                    float maxX = Input.mousePosition.x;
                                    float maxY = Input.mousePosition.y;
                                    if (minY > maxY)
                                    {
                                        maxX = lastTouchMovePosition.x;
                                        maxY = lastTouchMovePosition.y;
                                        minX = Input.mousePosition.x;
                                        minY = Input.mousePosition.y;
                                    }
                                    PaintIt(new Vector2(minX, minY));

                                    float x = minX;
                                    for (int j = (int)minY + stepSize; j <= (int)maxY; j += stepSize)
                                    {

                                        PaintIt(new Vector2(x, j));
                                    }
                                }
                                else if (slope > -1 && slope < 1)
                                {
                                    // For a shallow segment, x is stepped and y computed. From
                                    // (100,50) to (110,54), slope 0.4 and cValue 10, so x 101
                                    // gives y 50.4 and x 110 gives 54.
                                    float minX = lastTouchMovePosition.x;
                                    float minY = lastTouchMovePosition.y;
                                    float maxX = Input.mousePosition.x;
                                    float maxY = Input.mousePosition.y;
                                    if (minX > maxX)
                                    {
                                        maxX = lastTouchMovePosition.x;
                                        maxY = lastTouchMovePosition.y;
                                        minX = Input.mousePosition.x;
                                        minY = Input.mousePosition.y;
                                    }
                                    PaintIt(new Vector2(minX, minY));
                                    float y = minY;

                                    for (int j = (int)minX + stepSize; j <= (int)maxX; j += stepSize)
                                    {
                                        y = slope * j + cValue;
                                        PaintIt(new Vector2(j, y));

                                    }
                                }
                                else
                                {
                                    // For a steep segment, y is stepped and x moves by
                                    // stepSize/slope. From (100,50) to (104,60), slope 2.5, so x
                                    // grows 0.4 per row and ends at 104.
                                    float minX = lastTouchMovePosition.x;
                                    float minY = lastTouchMovePosition.y;
                                    float maxX = Input.mousePosition.x;
                                    float maxY = Input.mousePosition.y;
                                    if (minY > maxY)
                                    {
                                        maxX = lastTouchMovePosition.x;
                                        maxY = lastTouchMovePosition.y;
                                        minX = Input.mousePosition.x;
                                        minY = Input.mousePosition.y;
                                    }
                                    PaintIt(new Vector2(minX, minY));
                                    float x = minX;
                                    for (int j = (int)minY + stepSize; j <= (int)maxY; j += stepSize)
                                    {
                                        x += (1.0f / slope) * stepSize;
                                        PaintIt(new Vector2(x, j));

                                    }

                                }
                                // A new Sprite is built from the copy after each drag step, using
                                // the first sprite's rect, centre pivot and 100 pixels per unit.
                                lastTouchMovePosition = Input.mousePosition;
                                maskedSpriteTexture.Apply();
                                GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);

                            }
                            else
                            {
                                // The first contact of a stroke stamps once without Apply; that
                                // change appears at the next Apply.
                                started = true;
                                lastTouchMovePosition = Input.mousePosition;
                                PaintIt(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            }
                            detected = true;
                            break;

                        }
                }
                else if (Utility.getTouched_Phase2D(0) == TouchPhase.Canceled || Utility.getTouched_Phase2D(0) == TouchPhase.Ended)
                {
                    // Resetting started makes the next stroke begin fresh instead of joining a
                    // line to this one's last point. The stroke sound stops only when music is on.
                    if (detected)
                    {
                        if (AppController.isMusic)
                            GetComponent<AudioSource>().Stop();
                        started = false;
                        detected = false;
                    }
                }
            }
            else
            {
                // No touch at all also clears detected.
                detected = false;
            }

    }

	
    void PaintIt(Vector2 touchPos)
    {
       
		switch (action) 
		{
		case ACTION.APPEAR:
	        Vector2 normalised = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
	
	
            // Both axes are converted to texture pixels with getRWidth, then shifted by half the
            // brush so the touch is the brush centre.
            Vector2 pixelMin = new Vector2(AppController.getRWidth(normalised.x)- brushTexture.width / 2, AppController.getRWidth(normalised.y) - brushTexture.height / 2);
	
	
	
	            int startX = Mathf.RoundToInt(pixelMin.x);
	            int startY = Mathf.RoundToInt(pixelMin.y);
	
	            int endX = startX + brushTexture.width;
	            int endY = startY + brushTexture.height;
	
	            // Clamp(start, 0, start) raises negatives to 0, and Clamp(end, end, size) caps at
	            // the texture size. A 32-pixel brush centred at x 10 gives startX -6, maskStartX
	            // 0, brushTextureStartX 6 and maskWidth 26.
	            int maskStartX = Mathf.Clamp(startX, 0, startX);
	            int maskStartY = Mathf.Clamp(startY, 0, startY);
	            int maskEndX = Mathf.Clamp(endX, endX, originalSpriteTexture.width);
	            int maskEndY = Mathf.Clamp(endY, endY, originalSpriteTexture.height);
	
	            int brushTextureStartX = maskStartX - startX;
	            int brushTextureStartY = maskStartY - startY;
	            int maskWidth = maskEndX - maskStartX;
	            int maskHeight = maskEndY - maskStartY;
	
	            // New Color values are (0,0,0,0), so in remover mode with isColor set the buffer
	            // is already fully transparent.
	            Color[] tempPixel = new Color[maskWidth * maskHeight];
	
	
	            if (AppController.isRemover)
	            {
	                if (!isColor)
	                {
		                    tempPixel = originalSpriteTexture.GetPixels(maskStartX, maskStartY, maskWidth, maskHeight);
		                    for (int i = 0; i < tempPixel.Length; i++)
		                    {
		                        tempPixel[i].a = 0;
		                    }
	                }
	                else
	                {
	                    for (int i = 0; i < tempPixel.Length; i++)
	                    {
	                        tempPixel[i].a = 0;
	                    }
	                }
	
	
	            }
	            else
	            {
	                // Lerp from clear to the palette colour clamps Time.time to 1. After the first
	                // second this is exactly the palette colour; at 0.5 s it is half of every
	                // channel, alpha included.
	                tempPixel[0] = Color.Lerp(tempPixel[0], colorValue[AppController.paintColorSelected], Time.time);
	                for (int i = 0; i < tempPixel.Length; i++)
	
	                    tempPixel[i] = tempPixel[0];
	            }
	
	            // All arrays cover the same clamped rectangle row by row, so index i is the same
	            // pixel in each. The local maskColor here is the region's current pixels and hides
	            // the field of that name.
	            Color[] maskColor = maskedSpriteTexture.GetPixels(maskStartX, maskStartY, maskWidth, maskHeight);
	            Color[] brushTextureTempColor = brushTexture.GetPixels(brushTextureStartX, brushTextureStartY, maskWidth, maskHeight);
	            if (AppController.isRemover)
	                brushTextureTempColor = RubberTexture.GetPixels(brushTextureStartX, brushTextureStartY, maskWidth, maskHeight);
	
	
	            Color[] boundaryTempColor = boundaryTexture.GetPixels(maskStartX, maskStartY, maskWidth, maskHeight);
	            for (int i = 0; i < tempPixel.Length; i++)
	            {
	                // Outside the brush shape the existing pixel is kept. Inside it, remover mode
	                // writes the transparent value and paint mode writes the colour.
	                if (brushTextureTempColor[i].a == 0f)
	                {
	                    tempPixel[i] = maskColor[i];
	                }
	                else
	                {
	                    if (!AppController.isRemover)
	                    {
	                        // The brush alpha is added to the alpha already there, so repeated
	                        // strokes build up opacity.
	                        tempPixel[i].a = brushTextureTempColor[i].a + maskColor[i].a;
	                    }
	                }
	            }

	            maskedSpriteTexture.SetPixels(maskStartX, maskStartY, maskWidth, maskHeight, tempPixel);

		 break;
		case ACTION.DISAPPEAR:
	
	            // Sets covered pixels to newAlphaValue, one pixel at a time from brushTexture, and
	            // calls Apply itself.
	            normalised = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
	            for (int x = 0; x < brushTexture.width; x++)
	            {
	                for (int y = 0; y < brushTexture.height; y++)
	                {
	                  
	
	                    Vector2 brushPos = new Vector2(AppController.getRWidth(normalised.x) - brushTexture.width / 2 + x, AppController.getRWidth(normalised.y) - brushTexture.height / 2 + y);
	                    // Only brush pixels with alpha exactly 1 count. Positions must lie
	                    // strictly inside the texture, then are rounded up with CeilToInt.
	                    if (brushTexture.GetPixel(x, y).a == 1 && brushPos.x < maskedSpriteTexture.width && brushPos.x > 0 && brushPos.y < maskedSpriteTexture.height && brushPos.y > 0)
	                    {
	                  
	                        if (!isMaskColor)
	                            colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y));
	                        else
	                            colorPixel = this.maskColor;
	                        // Pixels already at the target alpha are not rewritten.
	                        if (colorPixel.a != newAlphaValue)
	
	                        {
	                            colorPixel.a = newAlphaValue;
	                            maskedSpriteTexture.SetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y), colorPixel);
	
	                        }
	                    }
	                }
	
	            }

           
	
	            maskedSpriteTexture.Apply();
         	break;
		}
    }
	
    /// <summary>
    /// Same stamping as PaintIt's DISAPPEAR branch, except APPEAR copies the source colour, alpha
    /// included, into each covered pixel to reveal the picture. It uses the cached brush array.
    /// </summary>
    void EatIt(Vector2 touchPos)
    {

        switch (action)
        {
            case ACTION.APPEAR:
                Vector2 normalised = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
               

                    
                    for (int x = 0; x < brushTexture.width; x++)
                    {
                        for (int y = 0; y < brushTexture.height; y++)
                        {
                            Vector2 brushPos = new Vector2(AppController.getRWidth(normalised.x) - brushTexture.width / 2 + x, AppController.getRWidth(normalised.y) - brushTexture.height / 2 + y);
                            if (brushTextureColor[x, y].a == 1 && brushPos.x < maskedSpriteTexture.width && brushPos.x > 0 && brushPos.y < maskedSpriteTexture.height && brushPos.y > 0)
                            {
                              
                                if (!isMaskColor)
                                {
                                    colorPixel = originalSpriteTexture.GetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y));
                                    maskedPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y));

                                }

                                else
                                    colorPixel = maskColor;
                                maskedSpriteTexture.SetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y), colorPixel);


                            }
                        }

                    }
                maskedSpriteTexture.Apply();
                break;
			case ACTION.DISAPPEAR:

                normalised = new Vector2(touchPos.x - rectPositionMin.x, touchPos.y - rectPositionMin.y);
                for (int x = 0; x < brushTexture.width; x++)
                {
                    for (int y = 0; y < brushTexture.height; y++)
                    {


                        Vector2 brushPos = new Vector2(AppController.getRWidth(normalised.x) - brushTexture.width / 2 + x, AppController.getRWidth(normalised.y) - brushTexture.height / 2 + y);
                        if (brushTexture.GetPixel(x, y).a == 1 && brushPos.x < maskedSpriteTexture.width && brushPos.x > 0 && brushPos.y < maskedSpriteTexture.height && brushPos.y > 0)
                        {

                            if (!isMaskColor)
                                colorPixel = maskedSpriteTexture.GetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y));
                            else
                                colorPixel = maskColor;
                            if (colorPixel.a != newAlphaValue)
                            {
                                colorPixel.a = newAlphaValue;
                                maskedSpriteTexture.SetPixel(Mathf.CeilToInt(brushPos.x), Mathf.CeilToInt(brushPos.y), colorPixel);

                            }
                        }
                    }

                }




                maskedSpriteTexture.Apply();
                break;
        }
    }

    /// <summary>
    /// Points maskedSpriteTexture at a new ARGB32 texture of the source size and shows it through a
    /// new sprite with the current sprite's rect.
    /// </summary>
    void DontDisAppearPreviousColour()
    {

        originalSprite = GetComponent<SpriteRenderer>().sprite;

        int dummyTextureWidth = originalSpriteTexture.width;
        int dummyTextureHeight = originalSpriteTexture.height;
        maskedSpriteTexture = new Texture2D(dummyTextureWidth, dummyTextureHeight, TextureFormat.ARGB32, false);
        Color[] pixel = originalSprite.texture.GetPixels(0, 0, dummyTextureWidth, dummyTextureHeight);
		if(  action ==ACTION.APPEAR)
        for (int i = 0; i < pixel.Length; i++)
        {
            pixel[i].a = 0;
        }
      

        //Create dummy sprite
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(maskedSpriteTexture, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);

    }

    /// <summary>
    /// Re-reads the boundary texture and takes the renderer's current sprite texture as the new
    /// colour source. The copy and rectPositionMin are left as they are.
    /// </summary>
    public void changeTexture()
    {

        boundaryTexture = boundary.GetComponent<SpriteRenderer>().sprite.texture;
        Debug.Log(boundaryTexture.name);
        tempSprite = GetComponent<SpriteRenderer>().sprite;
        originalSpriteTexture = tempSprite.texture;

    }
}
