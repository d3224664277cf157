// A plain stand-in for the Unity engine, not Unity's own code: textures, sprites, the camera, the screen and 2D physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32,
    }

    // Pixels run row by row from the bottom-left one; a read outside gives the nearest edge pixel, a write outside is
    // skipped. ARGB32 keeps each channel within 0..1. What a texture shows is its pixels as the last Apply left them.
    public class Texture2D : Object
    {
        readonly Color[] pixels;
        internal Color[] shown;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            shown = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            // Channels keep their full float value here. Unity's ARGB32 holds 8 bits a channel, so
            // it gives them back rounded to steps of 1/255.
            if (x >= 0 && y >= 0 && x < width && y < height)
                pixels[y * width + x] = new Color(Math.Clamp(color.r, 0f, 1f), Math.Clamp(color.g, 0f, 1f), Math.Clamp(color.b, 0f, 1f), Math.Clamp(color.a, 0f, 1f));
        }

        public Color[] GetPixels() => GetPixels(0, 0, width, height);

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                for (int column = 0; column < blockWidth; column++)
                    block[row * blockWidth + column] = GetPixel(x + column, y + row);
            return block;
        }

        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
                for (int column = 0; column < blockWidth; column++)
                    SetPixel(x + column, y + row, colors[row * blockWidth + column]);
        }

        // Uploads the pixels to what is shown, as to a graphics card.
        public void Apply()
        {
            shown = (Color[])pixels.Clone();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // The scripts' sprites all pivot on their centre.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // The pivot is ignored here; Unity places the sprite around it.
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    // Covers its object's sprite around the object's position.
    public class Collider2D : Component
    {
        public Bounds bounds
        {
            get
            {
                Sprite sprite = GetComponent<SpriteRenderer>()?.sprite;
                Vector3 size = sprite == null ? new Vector3(0, 0, 0) : new Vector3(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit, 0);
                return new Bounds(transform.position, size);
            }
        }
    }

    public static class Physics2D
    {
        // The collider of every active object whose bounds hold the point.
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject gameObject in Engine.objects)
            {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                if (collider != null && gameObject.activeInHierarchy && collider.bounds.Contains(new Vector3(point.x, point.y, 0))) hits.Add(collider);
            }
            return hits.ToArray();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 800;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Width and height change at once here; Unity applies a new resolution only when the
            // current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    // Orthographic, at the origin, looking along z: the world's origin is the screen's centre, and a world unit is
    // Screen.height / (2 * orthographicSize) pixels.
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public float orthographicSize { get; set; } = 5;

        float pixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(Screen.width / 2f + position.x * pixelsPerUnit, Screen.height / 2f + position.y * pixelsPerUnit, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, position.z);
        }
    }
}
