/*
 * Builds the example's scene in code and reads back what it shows. Build makes each top-level
 * object inactive through Add, sets the scripts' fields, and returns the objects to activate. Load
 * activates them straight away, while tests can change fields first. Every object is filed by name
 * in objects, which Under, Visible and Print look up, so Build must run before them. The readers
 * go through Engine.Shown, so they see a texture's pixels as of its last Apply, with screen points
 * mapped to texture pixels through the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The example's one scene, built in code as a loaded scene has it: every script of src/Assets on an object of its own,
// its fields set, with blank placeholder art. The screen is 1280 x 800 under a camera of orthographic size 4, so a
// world unit is 100 pixels, as is a sprite's; world (0, 0) is the screen's centre, (640, 400).
public static class ExampleScene
{
    /// <summary>
    /// Filled by Add and emptied by each Build. A name added twice keeps only the later object, and
    /// every reader throws KeyNotFoundException on a name that Build never added.
    /// </summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Each name must be an object that Add gave art, since Print reads its Collider2D and
    /// SpriteRenderer.
    /// </summary>
    static readonly string[] pictures = { "Painting", "LineBox", "SpongePicture", "Tutorial" };
    /// <summary>
    /// Top-level objects in creation order, less those Build takes out. Add appends to it, so Add
    /// works only within a Build, which makes a fresh list.
    /// </summary>
    static List<GameObject> start;

    public static void Load()
    {
        // SetActive on each inactive object runs its scripts' Awake and OnEnable there and then,
        // so scripts wake in the list's order.
        foreach (GameObject gameObject in Build()) gameObject.SetActive(true);
    }

    // Builds the scene with its scripts asleep and returns the objects that it starts active, in the order they wake:
    // a caller may set the scripts' fields before it activates them, as Load does.
    public static List<GameObject> Build()
    {
        // Only this class's own records are reset; the engine's object list keeps earlier objects
        // unless Engine.Clear runs first, as the tests do.
        objects.Clear();
        start = new List<GameObject>();
        Screen.SetResolution(1280, 800, true);
        // 800 / (2 * 4) = 100 pixels a world unit, matching the 100 pixels a unit of every sprite
        // from SpriteOf, so one texture pixel covers one screen pixel.
        Camera.main.orthographicSize = 4;
        // Red, green and blue; the tests get red with paintColorSelected 0 and blue with 2.
        Color[] palette = { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
        // A 9 x 9 brush: a tap on a click painting shows 9 * 9 = 81 pixels in the tests.
        Texture2D brush = Plain(9, 9, Color.white);
        GUISkin skin = new GUISkin { customStyles = new[] { new GUIStyle() } };

        GameObject boundary = Add("Boundary", 5, 2.5f, Plain(100, 100, new Color(0, 0, 0, 1)));
        // Centred at screen (640 - 500, 400 + 250) = (140, 650), so its 100 x 100 pixels cover x
        // 90..189 and y 600..699, where the tests' stroke runs.
        GameObject painting = Add("Painting", -5, 2.5f, Plain(100, 100, new Color(0.9f, 0.8f, 0.6f, 1)));
        painting.AddComponent<AudioSource>();
        newColoring coloring = painting.AddComponent<newColoring>();
        coloring.action = newColoring.ACTION.APPEAR;
        coloring.workOn = newColoring.WORK_ON.DRAG;
        coloring.colorValue = palette;
        coloring.boundary = boundary;
        coloring.brushTexture = brush;
        coloring.RubberTexture = brush;

        Texture2D box = Plain(100, 100, new Color(0.5f, 0.5f, 0.5f, 1));
        // A new Color array holds (0, 0, 0, 0), so columns 50..99 turn transparent. At (-3, 2.5),
        // centre (340, 650), screen x 290..339 stays grey and 340..389 is clear.
        box.SetPixels(50, 0, 50, 100, new Color[50 * 100]);
        // Without this the shown pixels would stay at the Plain fill, and the cleared half would
        // not show.
        box.Apply();
        AppearDisappearSpirite_Line_Box lineBox = Add("LineBox", -3, 2.5f, box).AddComponent<AppearDisappearSpirite_Line_Box>();
        lineBox.action = AppearDisappearSpirite_Line_Box.ACTION.APPEAR;
        lineBox.workOn = AppearDisappearSpirite_Line_Box.WORK_ON.DRAG;
        lineBox.isColor = true;
        lineBox.colorValue = palette;
        lineBox.brushTexture = brush;

        AppearDisappearSpirite sponged = Add("SpongePicture", -1, 2.5f, Plain(100, 100, new Color(0.2f, 0.6f, 0.9f, 1))).AddComponent<AppearDisappearSpirite>();
        sponged.action = AppearDisappearSpirite.ACTION.APPEAR;
        sponged.workOn = AppearDisappearSpirite.WORK_ON.DRAG;
        sponged.dummyTexture = brush;
        // An object of its own at the picture's place, faintly yellow, top-level and so in start,
        // with a collider of its own.
        sponged.spounge = Add("Sponge", -1, 2.5f, Plain(100, 100, new Color(1, 1, 0, 0.1f)));

        Add("Tutorial", 1, 2.5f, Plain(100, 100, new Color(0.3f, 0.9f, 0.3f, 1))).AddComponent<ShowPixels>();

        // At (3, 2.5), screen (940, 650); its sprite, named after the object, becomes On.
        GameObject music = Add("MusicButton", 3, 2.5f, Plain(50, 50, new Color(0, 1, 0, 1)));
        btnMusicClick musicClick = music.AddComponent<btnMusicClick>();
        musicClick.On = music.GetComponent<SpriteRenderer>().sprite;
        // Named Off so the tests can tell which sprite shows.
        musicClick.Off = SpriteOf(Plain(50, 50, new Color(0.5f, 0.5f, 0.5f, 1)), "Off");
        // No art, so it gets neither sprite nor collider.
        musicClick.bg = Add("BackgroundMusic", 0, 0);
        musicClick.bg.AddComponent<AudioSource>();
        Add("SoundPoll", 0, 0).AddComponent<AudioSource>();

        GameObject quitDialog = Add("QuitDialog", 0, 0);
        // Kept out of start so Load leaves it inactive. Its children stay active themselves and
        // wake with it when it is first activated; while it is off, Physics2D skips their
        // colliders.
        start.Remove(quitDialog);
        Add("RateText", 0, 0.5f, null, quitDialog).AddComponent<_textRatUss>().bubbleStyle = skin;
        Add("Cancel", -1, -0.5f, Plain(50, 50, Color.white), quitDialog).AddComponent<btnCancelMainMenu>().quitDialog = quitDialog;
        Add("Quit", 1, -0.5f, Plain(50, 50, Color.white), quitDialog).AddComponent<mainMenueBtnQuit>();
        Add("Escape", 0, 0).AddComponent<EscapeScript>().quitDialog = quitDialog;

        // Stays in start, so this dialog is open from the start; its buttons sit at screen (165,
        // 150) and (315, 150).
        GameObject exitDialog = Add("ExitDialog", -4, -2.5f);
        Add("Close", -0.75f, 0, Plain(50, 50, Color.white), exitDialog).AddComponent<exit>();
        Add("ExitQuit", 0.75f, 0, Plain(50, 50, Color.white), exitDialog).AddComponent<exit>().isQuit = true;

        _text label = Add("Label", 0, -2.5f).AddComponent<_text>();
        label.bubbleStyle = skin;
        label.text = "Pick a colour";
        numbersAnim numbers = Add("Numbers", 2.5f, -2.5f, Plain(20, 20, Color.white)).AddComponent<numbersAnim>();
        numbers.number = new[] { SpriteOf(Plain(20, 20, Color.white), "1"), SpriteOf(Plain(20, 20, Color.white), "2"), SpriteOf(Plain(20, 20, Color.white), "3") };
        UnlockedArray unlocked = Add("Unlocked", 0, 0).AddComponent<UnlockedArray>();
        unlocked.Heal = new[] { 1, 2 };
        unlocked.Socks = new[] { 3 };
        unlocked.Vamp = new[] { 4 };
        unlocked.Decoration = new[] { 5, 6 };

        GameObject firstVisitHint = Add("FirstVisitHint", 3, -1);
        GameObject[] locked = { Add("Painting2", -5, -1), Add("Painting3", -3, -1) };
        // Taken out of start so they stay inactive after Load, while FirstVisitHint stays in.
        start.RemoveAll(locked.Contains);
        enablePaintingOrNot unlocking = Add("Paintings", 0, 0).AddComponent<enablePaintingOrNot>();
        unlocking.allPaintings = locked;
        unlocking.deleteObjs = new[] { firstVisitHint };
        return start;
    }

    // An object at (x, y) in its parent, with its art, a sprite, and a collider that covers it.
    static GameObject Add(string name, float x, float y, Texture2D art = null, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        // Only top-level objects start inactive and join start; a child keeps activeSelf true and
        // becomes active in the hierarchy with its parent.
        if (parent == null)
        {
            // Done before any AddComponent, so scripts added later wait for SetActive to wake
            // them; a new GameObject starts active.
            gameObject.SetActive(false);
            start.Add(gameObject);
        }
        else gameObject.transform.parent = parent.transform;
        // Relative to the parent; Transform.position adds the parent's position.
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        if (art != null)
        {
            gameObject.AddComponent<SpriteRenderer>().sprite = SpriteOf(art, name);
            // The collider's bounds follow the sprite: 100 pixels at 100 a unit give a 1 x 1 unit
            // box around the position.
            gameObject.AddComponent<Collider2D>();
        }
        // The assignment's value is the object itself, returned so a caller can chain
        // AddComponent.
        return objects[name] = gameObject;
    }

    static Texture2D Plain(int width, int height, Color color)
    {
        Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        texture.SetPixels(Enumerable.Repeat(color, width * height).ToArray());
        // Needed so the shown pixels, which Under and Visible read, match the fill.
        texture.Apply();
        return texture;
    }

    static Sprite SpriteOf(Texture2D art, string name)
    {
        // The whole texture, pivot at its centre, 100 pixels a unit.
        Sprite sprite = Sprite.Create(art, new Rect(0, 0, art.width, art.height), new Vector2(0.5f, 0.5f), 100f);
        sprite.name = name;
        return sprite;
    }

    // The pixel of a picture's shown texture under a point of the screen.
    public static Color Under(string picture, float x, float y)
    {
        // The shown copy, so paint not yet applied does not count.
        Texture2D shown = Engine.Shown(objects[picture].GetComponent<SpriteRenderer>().sprite.texture);
        Vector3 centre = Camera.main.WorldToScreenPoint(objects[picture].transform.position);
        // For Painting, centre (140, 650), the point (100, 610) gives pixel (floor(100 - 140 +
        // 50), floor(610 - 650 + 50)) = (10, 10). A point outside reads the nearest edge pixel.
        return shown.GetPixel(Mathf.FloorToInt(x - centre.x + shown.width / 2f), Mathf.FloorToInt(y - centre.y + shown.height / 2f));
    }

    public static int Visible(string picture)
    {
        // Counts pixels with any alpha, out of width * height: 10000 for a 100 x 100 picture.
        return Engine.Shown(objects[picture].GetComponent<SpriteRenderer>().sprite.texture).GetPixels().Count(pixel => pixel.a > 0);
    }

    public static void Print()
    {
        Console.WriteLine("--- frame " + Time.frameCount);
        Vector3 pointer = Input.mousePosition;
        foreach (string picture in pictures)
        {
            // Under is read only with the pointer inside the picture's collider, since outside it
            // would report an edge pixel.
            string under = objects[picture].GetComponent<Collider2D>().bounds.Contains(Camera.main.ScreenToWorldPoint(pointer)) ? ", under the pointer " + Show(Under(picture, pointer.x, pointer.y)) : "";
            Console.WriteLine($"{picture}: {Visible(picture)} pixels visible{under}");
        }
        Console.WriteLine($"Music: {(AppController.isMusic ? "on" : "off")}, background music {(objects["BackgroundMusic"].GetComponent<AudioSource>().isPlaying ? "playing" : "stopped")}");
        Console.WriteLine($"QuitDialog: {Open("QuitDialog")}, EscapeScript.isRatus: {EscapeScript.isRatus}");
        Console.WriteLine($"ExitDialog: {Open("ExitDialog")}");
        Console.WriteLine("Application.Quit calls: " + Engine.quitCalls);
        // Newlines are escaped so each frame's labels stay on one line.
        Console.WriteLine("Labels: " + string.Join(" | ", Engine.labels.Select(label => label.text.Replace("\n", "\\n"))));
        Console.WriteLine("Number shown: " + objects["Numbers"].GetComponent<SpriteRenderer>().sprite.name);
        // activeSelf is the object's own flag, whatever its parent.
        Console.WriteLine("Paintings active: " + string.Join(", ", new[] { "Painting2", "Painting3", "FirstVisitHint" }.Select(name => name + " " + objects[name].activeSelf)));
        Console.WriteLine("UnlockedArray.ItemsList: " + UnlockedArray.ItemsList.Count);
    }

    static string Open(string dialog) => objects[dialog].activeSelf ? "open" : "closed";

    /// <summary>
    /// Invariant culture keeps the decimal point a dot; 0.## prints up to two decimals, so 0.5
    /// shows as 0.5 and 1 as 1.
    /// </summary>
    static string Show(Color color) => FormattableString.Invariant($"({color.r:0.##}, {color.g:0.##}, {color.b:0.##}, {color.a:0.##})");
}
