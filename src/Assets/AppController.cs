using UnityEngine;

public class AppController
{
    public static bool isDialogue;
    public static bool isMusic = true;
    public static bool isFirstTime = true;
    public static bool isReadyToPaint;
    public static bool isRemover;
    public static int paintColorSelected;

    // The game is laid out on a design screen of 1280 x 800: one texture pixel is one design pixel.
    const float designWidth = 1280f;
    const float designHeight = 800f;

    public static float getMWidth(float width)
    {
        return width * Screen.width / designWidth;
    }

    public static float getMHeight(float height)
    {
        return height * Screen.height / designHeight;
    }

    public static float getRWidth(float width)
    {
        return width * designWidth / Screen.width;
    }
}
