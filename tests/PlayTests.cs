using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the player does, played through the scripts in the example's scene, on the engine's stand-in.
public class PlayTests
{
    /// <summary>
    /// Compared exactly by the stub's Color ==, so painted pixels must hold the palette's values.
    /// </summary>
    static readonly Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1);
    /// <summary>
    /// Screen points inside Painting's pixels, x 90..189 and y 600..699. After the press at (100,
    /// 610) comes a short move, then a flat, a steep and a vertical segment.
    /// </summary>
    static readonly (float x, float y)[] stroke = { (100, 610), (105, 612), (180, 630), (170, 690), (170, 620) };

    // The scene built with its scripts asleep, after the game's static state is reset.
    static List<GameObject> Build()
    {
        // Values as a fresh run has them, since an earlier test's scripts may have changed them.
        AppController.isFirstTime = AppController.isMusic = true;
        AppController.isDialogue = AppController.isReadyToPaint = AppController.isRemover = false;
        AppController.paintColorSelected = 0;
        EscapeScript.isRatus = false;
        UnlockedArray.ItemsList.Clear();
        Engine.quitCalls = 0;
        // Empties the engine's objects and coroutines so only the new scene's scripts run.
        Engine.Clear();
        // The first frame then starts with the pointer up.
        Engine.SetPointer(0, 0, false);
        return ExampleScene.Build();
    }

    // Wakes the scene, and waits a second as a player would, for paint at its full colour.
    static void Start(List<GameObject> start)
    {
        foreach (GameObject gameObject in start) gameObject.SetActive(true);
        // 60 frames at 1/60 second each.
        Frames(60);
    }

    static void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++) Engine.Frame();
    }

    /// <summary>
    /// Holds each point pressed for one frame, the first being a press down after the pointer was
    /// up. It then releases at the last point for a frame so GetMouseButtonUp fires; an empty path
    /// throws at path[^1].
    /// </summary>
    static void Drag(params (float x, float y)[] path)
    {
        foreach ((float x, float y) in path)
        {
            Engine.SetPointer(x, y, true);
            Engine.Frame();
        }
        Engine.SetPointer(path[^1].x, path[^1].y, false);
        Engine.Frame();
    }

    static void Tap(string name)
    {
        // The object's centre on screen; a one-point Drag is a press and a release there in two
        // frames.
        Vector3 position = Camera.main.WorldToScreenPoint(ExampleScene.objects[name].transform.position);
        Drag((position.x, position.y));
    }

    static void Press(KeyCode key)
    {
        // The key counts for this one frame only, since Frame clears it.
        Engine.PressKey(key);
        Engine.Frame();
    }

    static T Script<T>(string name) => ExampleScene.objects[name].GetComponent<T>();

    // Each segment between the moves' sampled points, from the first move on, taken every half pixel.
    static IEnumerable<(float x, float y)> Path((float x, float y)[] path)
    {
        // i starts at 1, so the segment from the pressed-down point is left out. t steps by 1/180,
        // half a pixel on a segment up to 90 pixels long, and the stroke's segments are about 77,
        // 61 and 70 pixels.
        for (int i = 1; i + 1 < path.Length; i++)
            for (float t = 0; t <= 1; t += 0.5f / 90)
                yield return (path[i].x + (path[i + 1].x - path[i].x) * t, path[i].y + (path[i + 1].y - path[i].y) * t);
    }

    [Fact]
    public void ADragPaintsTheSelectedColourAlongItsFlatSteepAndVerticalSegments()
    {
        Start(Build());
        Drag(stroke);
        foreach ((float x, float y) in Path(stroke)) Assert.Equal(red, ExampleScene.Under("Painting", x, y));
        // (120, 690) lies inside the picture but off the stroke, and the starting point is not
        // painted either.
        Assert.Equal(0, ExampleScene.Under("Painting", 120, 690).a);
        Assert.Equal(0, ExampleScene.Under("Painting", stroke[0].x, stroke[0].y).a);
    }

    [Fact]
    public void ATapPaintsOnAClickPainting()
    {
        List<GameObject> start = Build();
        // Set before Start, while the script still sleeps.
        Script<newColoring>("Painting").workOn = newColoring.WORK_ON.CLICK;
        Start(start);
        Tap("Painting");
        // The tap lands on the picture's centre, (140, 650); 81 visible pixels is exactly one 9 x
        // 9 brush.
        Assert.Equal(red, ExampleScene.Under("Painting", 140, 650));
        Assert.Equal(81, ExampleScene.Visible("Painting"));
    }

    [Fact]
    public void TheEraserTakesThePaintOff()
    {
        Start(Build());
        Drag(stroke);
        Assert.True(ExampleScene.Visible("Painting") > 0);
        AppController.isRemover = true;
        Drag(stroke);
        Assert.Equal(0, ExampleScene.Visible("Painting"));
    }

    [Fact]
    public void ADragOnADisappearPaintingMakesItTransparentUnderTheBrush()
    {
        List<GameObject> start = Build();
        Script<newColoring>("Painting").action = newColoring.ACTION.DISAPPEAR;
        Start(start);
        // A disappear painting starts fully shown: 100 * 100 pixels.
        Assert.Equal(10000, ExampleScene.Visible("Painting"));
        Drag(stroke);
        foreach ((float x, float y) in Path(stroke)) Assert.Equal(0, ExampleScene.Under("Painting", x, y).a);
        // Off the stroke, the fill stays opaque.
        Assert.Equal(1, ExampleScene.Under("Painting", 120, 690).a);
    }

    [Fact]
    public void ALineBoxPaintsOnlyWhereItsPictureIsOpaque()
    {
        Start(Build());
        // Index 2 of the palette, blue.
        AppController.paintColorSelected = 2;
        // LineBox spans screen x 290..389 around (340, 650); the drag crosses from its opaque left
        // half into its clear right half.
        Drag((300, 610), (305, 620), (380, 650));
        Assert.Equal(blue, ExampleScene.Under("LineBox", 320, 626));
        // x 360 is texture column 70, in the cleared half, where no paint lands.
        Assert.Equal(0, ExampleScene.Under("LineBox", 360, 642).a);
    }

    [Theory]
    [InlineData(AppearDisappearSpirite.ACTION.APPEAR, 162, 1)]
    [InlineData(AppearDisappearSpirite.ACTION.DISAPPEAR, 10000 - 162, 0)]
    public void TheSpongeRevealsOrWipesThePixelsUnderThePointer(AppearDisappearSpirite.ACTION action, int visible, float alphaUnder)
    {
        List<GameObject> start = Build();
        Script<AppearDisappearSpirite>("SpongePicture").action = action;
        Start(start);
        Drag((510, 650), (530, 650), (560, 660));
        // The two cases are complements: the 162 pixels that APPEAR reveals are those that
        // DISAPPEAR removes out of 10000.
        Assert.Equal(visible, ExampleScene.Visible("SpongePicture"));
        Assert.Equal(alphaUnder, ExampleScene.Under("SpongePicture", 530, 650).a);
        Assert.Equal(alphaUnder, ExampleScene.Under("SpongePicture", 560, 660).a);
    }

    [Fact]
    public void TheTutorialPictureFillsFromTheBottomUpABandOfRowsAFrameEmptiesFromTheTopAndRefills()
    {
        Start(Build());
        Assert.Equal(0, ExampleScene.Visible("Tutorial"));
        ExampleScene.objects["Tutorial"].SendMessage("StartFiling");
        Assert.Equal(2000, ExampleScene.Visible("Tutorial"));
        // Tutorial's centre is (740, 650), so y 619 is row 19, the top row of the first 20-row
        // band: it fills from the bottom.
        Assert.Equal(1, ExampleScene.Under("Tutorial", 740, 619).a);
        Engine.Frame();
        Assert.Equal(4000, ExampleScene.Visible("Tutorial"));
        Frames(3);
        // Three more frames fill the last three bands: 4000 + 3 * 2000.
        Assert.Equal(10000, ExampleScene.Visible("Tutorial"));
        ExampleScene.objects["Tutorial"].SendMessage("PixelrReverse");
        // Reversing takes the top band off at once.
        Assert.Equal(8000, ExampleScene.Visible("Tutorial"));
        Frames(4);
        // Four more frames clear the remaining 8000.
        Assert.Equal(0, ExampleScene.Visible("Tutorial"));
        ExampleScene.objects["Tutorial"].SendMessage("LoadDumySpriteAndFiiling");
        Assert.Equal(2000, ExampleScene.Visible("Tutorial"));
    }

    [Fact]
    public void AFullTutorialPictureStepsDownAndUp()
    {
        List<GameObject> start = Build();
        // Set while asleep so the picture starts full.
        Script<ShowPixels>("Tutorial").WantToEmpty = true;
        Start(start);
        Assert.Equal(10000, ExampleScene.Visible("Tutorial"));
        ExampleScene.objects["Tutorial"].SendMessage("PixelbyPixelReverse");
        Assert.Equal(8000, ExampleScene.Visible("Tutorial"));
        // y 699 is row 99, the top row, the first to go.
        Assert.Equal(0, ExampleScene.Under("Tutorial", 740, 699).a);
        ExampleScene.objects["Tutorial"].SendMessage("PixelbyPixel");
        Assert.Equal(10000, ExampleScene.Visible("Tutorial"));
        // Five bands of 2000 empty all 10000.
        for (int step = 0; step < 5; step++) ExampleScene.objects["Tutorial"].SendMessage("PixelbyPixelReverse");
        Assert.Equal(0, ExampleScene.Visible("Tutorial"));
    }

    [Fact]
    public void TheMusicButtonFlipsTheMusicUnlessTheQuitDialogIsOpen()
    {
        Start(Build());
        AudioSource backgroundMusic = Script<AudioSource>("BackgroundMusic");
        Assert.True(backgroundMusic.isPlaying);
        Tap("MusicButton");
        Assert.False(AppController.isMusic);
        Assert.False(backgroundMusic.isPlaying);
        Assert.Equal("Off", Script<SpriteRenderer>("MusicButton").sprite.name);
        Press(KeyCode.Escape);
        // With the quit dialog open, the tap leaves the music off.
        Tap("MusicButton");
        Assert.False(AppController.isMusic);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogCancelClosesItAndQuitQuitsOnlyWhileItIsOpen()
    {
        Start(Build());
        // Quit sits inside the inactive QuitDialog, so Physics2D misses it and its script does not
        // run: no quit.
        Tap("Quit");
        Assert.Equal(0, Engine.quitCalls);
        Press(KeyCode.Escape);
        Assert.True(ExampleScene.objects["QuitDialog"].activeSelf);
        Assert.True(EscapeScript.isRatus);
        Tap("Cancel");
        Assert.False(ExampleScene.objects["QuitDialog"].activeSelf);
        Assert.False(EscapeScript.isRatus);
        Press(KeyCode.Escape);
        Tap("Quit");
        Assert.Equal(1, Engine.quitCalls);
    }

    [Fact]
    public void AnExitButtonQuitsOrClosesItsDialog()
    {
        Start(Build());
        // ExitDialog stays in start, so its buttons work at once.
        Tap("ExitQuit");
        Assert.Equal(1, Engine.quitCalls);
        Tap("Close");
        Assert.False(ExampleScene.objects["ExitDialog"].activeSelf);
        Assert.Equal(1, Engine.quitCalls);
    }

    [Fact]
    public void PaintingsStayLockedOnTheFirstVisitAndUnlockOnTheNext()
    {
        Start(Build());
        Assert.False(ExampleScene.objects["Painting2"].activeSelf);
        Assert.True(ExampleScene.objects["FirstVisitHint"].activeSelf);
        // A reload without Build's resets, so static state from the first visit reaches the
        // second.
        Engine.Clear();
        ExampleScene.Load();
        Assert.True(ExampleScene.objects["Painting2"].activeSelf);
        Assert.True(ExampleScene.objects["Painting3"].activeSelf);
        Assert.False(ExampleScene.objects["FirstVisitHint"].activeSelf);
    }

    [Fact]
    public void LabelsDrawTheirTextAtTheirObjectsPlaceAndNothingWhileADialogueIsUp()
    {
        Start(Build());
        Press(KeyCode.Escape);
        // Labels come in OnGUI order; RateText's shows now that Escape has opened its dialog.
        Assert.Equal(new[] { (new Rect(620, 345, 0, 0), "Do you like  \nOur Game ?"), (new Rect(620, 645, 0, 0), "Pick a colour") }, Engine.labels);
        AppController.isDialogue = true;
        Engine.Frame();
        // With isDialogue set, no label is drawn.
        Assert.Empty(Engine.labels);
    }

    [Fact]
    public void NumbersShowOneOfTheirSpritesAndUnlockedArrayListsItsFourArrays()
    {
        Start(Build());
        ExampleScene.objects["Numbers"].SendMessage("animEnd");
        Assert.Contains(Script<SpriteRenderer>("Numbers").sprite, Script<numbersAnim>("Numbers").number);
        UnlockedArray unlocked = Script<UnlockedArray>("Unlocked");
        // ItemsList holds the four arrays in the order Heal, Socks, Vamp, Decoration.
        Assert.Equal(new object[] { unlocked.Heal, unlocked.Socks, unlocked.Vamp, unlocked.Decoration }, UnlockedArray.ItemsList.ToArray());
    }
}
