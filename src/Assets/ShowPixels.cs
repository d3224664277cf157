/*
 * Hides and reveals this object's sprite band by band. It copies rows from the source texture into
 * a writable copy that the SpriteRenderer shows. OnEnable builds the copy, transparent unless
 * WantToEmpty is set, and sets jump, the band height in rows. Pixel refills bands one per frame
 * from row 0 (the bottom of a Unity texture) upward, and PixelrReverse clears them from the top
 * down. PixelbyPixel and PixelbyPixelReverse move one band per call and track progress in
 * visibleRows. All of them need OnEnable to have run and a readable source texture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class ShowPixels : MonoBehaviour
{
    /// <summary>
    /// False starts the sprite invisible; true starts it fully shown, with visibleRows at full
    /// height.
    /// </summary>
    public bool WantToEmpty;
    Sprite originalSprite;
    Texture2D originalSpriteTexture;
    Texture2D originalTextureDummy;
    Texture2D maskedSpriteTexture;
    Color[] colorPixel;
    public int constIncrement = 5;
    float jump;
    /// <summary>
    /// Number of bottom rows currently shown, used by the per-call methods; it stays 0 after
    /// OnEnable unless WantToEmpty is set.
    /// </summary>
    float visibleRows;

    void Awake()
    {
    }
    void OnEnable()
    {
        if (!WantToEmpty)
        {
            CreateDummySprite();
        }
        else
        {
            CreateDummySpriteWithSprite();
            visibleRows = maskedSpriteTexture.height;
        }


        // The division is done on integers before the float conversion. A 512-row texture with
        // constIncrement 5 gives jump 102, so a full pass takes six steps and the last covers only
        // 2 rows. constIncrement must be nonzero.
        jump = maskedSpriteTexture.height / constIncrement;
    }

    /// <summary>
    /// For Tutorial.......it creates the dummy sprite from original sprite
    /// </summary>
    public void CreateDummySprite()
    {

        originalSprite = GetComponent<SpriteRenderer>().sprite;
        originalSpriteTexture = originalSprite.texture;

        int dummyTextureWidth = originalSpriteTexture.width;
        int dummyTextureHeight = originalSpriteTexture.height;
        originalTextureDummy = new Texture2D(dummyTextureWidth, dummyTextureHeight, TextureFormat.ARGB32, false);
        Color[] pixel = originalSprite.texture.GetPixels(0, 0, dummyTextureWidth, dummyTextureHeight);

        // Only alpha is zeroed, so the copy keeps the source's colours, size and rect while
        // showing nothing.
        for (int i = 0; i < pixel.Length; i++)
        {
            pixel[i].a = 0;

        }
        originalTextureDummy.SetPixels(pixel);
        originalTextureDummy.Apply();

        //Create dummy sprite
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(originalTextureDummy, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);

        // This is the same texture object as originalTextureDummy, so writing to it and calling
        // Apply changes what is on screen.
        maskedSpriteTexture = GetComponent<SpriteRenderer>().sprite.texture;

    }

    public void CreateDummySpriteWithSprite()
    {

        originalSprite = GetComponent<SpriteRenderer>().sprite;
        originalSpriteTexture = originalSprite.texture;

        int dummyTextureWidth = originalSpriteTexture.width;
        int dummyTextureHeight = originalSpriteTexture.height;
        originalTextureDummy = new Texture2D(dummyTextureWidth, dummyTextureHeight, TextureFormat.ARGB32, false);
        Color[] pixel = originalSprite.texture.GetPixels(0, 0, dummyTextureWidth, dummyTextureHeight);
        originalTextureDummy.SetPixels(pixel);
        originalTextureDummy.Apply();

        //Create dummy sprite
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(originalTextureDummy, originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);

        maskedSpriteTexture = GetComponent<SpriteRenderer>().sprite.texture;

    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Used in tutotial.When It colors player color then the Sprite again becomes dummy and after that it reereappers.
    /// </summary>
    public void LoadDumySpriteAndFiiling()
    {
        // CreateDummySprite takes its source from whatever sprite the renderer holds. Without
        // putting the original back first, the refill would copy rows from the transparent copy.
        GetComponent<SpriteRenderer>().sprite = originalSprite;
        CreateDummySprite();
        StartFiling();
    }
    /// <summary>
    /// For Showing the colorful sprite after initialising it to dummy sprite i.e. for reappearing
    /// </summary>
    public void StartFiling()
    {
        StartCoroutine(Pixel());
    }

    /// <summary>
    /// Dissapears from top to bottm and reappears from bottom to top Used at start and tutorial
    /// </summary>
    /// <returns></returns>
    public IEnumerator Pixel()
    {
        float i = 0;

        while (i < maskedSpriteTexture.height)
        {
            // Clamps the last band to the rows left: with height 512 and jump 102, the pass at i =
            // 510 copies 2 rows.
            int rows = (int)Mathf.Min(jump, maskedSpriteTexture.height - i);
            colorPixel = originalSpriteTexture.GetPixels(0, (int)i, maskedSpriteTexture.width, rows);
            maskedSpriteTexture.SetPixels(0, (int)i, maskedSpriteTexture.width, rows, colorPixel);
            maskedSpriteTexture.Apply();
            yield return null;

            i += jump;

        }
        StopCoroutine(Pixel());
    }


    /// <summary>
    /// Disappers from bttom to top .....Used in Hint
    /// </summary>
    /// <returns></returns>
    public IEnumerator PixelrReverse()
    {
        float i = maskedSpriteTexture.height;
        while (i > 0)
        {
            // Clears rows i-1 down to i-jump, never below row 0. With height 512 and jump 102, the
            // first pass clears 511..410 and the last clears 1..0.
            for (int j = (int)i - 1; j >= Mathf.Max(i - jump, 0); j--)
            {
                colorPixel = originalSpriteTexture.GetPixels(0, j, maskedSpriteTexture.width, 1);
                for (int z = 0; z < colorPixel.Length; z++)
                {

                    colorPixel[z].a = 0;


                }

                maskedSpriteTexture.SetPixels(0, j, maskedSpriteTexture.width, 1, colorPixel);
            }
            maskedSpriteTexture.Apply();
            yield return null;
            i -= jump;
        }
    }


    public void PixelbyPixel()
    {
        if (visibleRows <= maskedSpriteTexture.height)
        {

            // Copies the band just above the shown rows, and the check below skips rows past the
            // top. When visibleRows equals the height nothing is copied, but the count still grows
            // past the height, so later calls do nothing.
            for (int j = (int)visibleRows; j < jump + visibleRows; j++)
            {

                if (j < maskedSpriteTexture.height)
                {

                    colorPixel = originalSpriteTexture.GetPixels(0, j, maskedSpriteTexture.width, 1);

                    maskedSpriteTexture.SetPixels(0, j, maskedSpriteTexture.width, 1, colorPixel);
                }
            }
            maskedSpriteTexture.Apply();
            visibleRows += jump;

        }


    }
    /// <summary>
    /// Reaverse Function
    /// </summary>
    public void PixelbyPixelReverse()
    {
        // Stops once 5 or fewer rows remain. From 512 with jump 102 the count goes 410, 308, 206,
        // 104, 2, which leaves rows 0 and 1 visible.
        if (visibleRows > 5)
        {
            for (float j = visibleRows - 1; j >= Mathf.Max(visibleRows - jump, 0); j--)
            {
                colorPixel = originalSpriteTexture.GetPixels(0, (int)j, maskedSpriteTexture.width, 1);
                for (int z = 0; z < colorPixel.Length; z++)
                {

                    colorPixel[z].a = 0;
                }

                maskedSpriteTexture.SetPixels(0, (int)j, maskedSpriteTexture.width, 1, colorPixel);
            }
            maskedSpriteTexture.Apply();
            visibleRows -= jump;


        }
    }



}
