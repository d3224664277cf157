/*
 * Checks two rules: AppController maps design-screen sizes to the current screen and back, and
 * Utility reports each frame's pointer phase from the pointer that Engine simulates.
 */
using UnityEngine;
using Xunit;

// The rules that the scripts rest on and that no play test pins.
public class RuleTests
{
    [Fact]
    public void AppControllerScalesTheDesignScreenToThisOneAndBack()
    {
        // At 640x200, half of 1280x800 on each axis, 1280 maps to 640 and 800 maps to 200.
        Screen.SetResolution(640, 200, true);
        Assert.Equal(640, AppController.getMWidth(1280));
        Assert.Equal(200, AppController.getMHeight(800));
        Assert.Equal(1280, AppController.getRWidth(640));
        Screen.SetResolution(1280, 800, true);
    }

    [Fact]
    public void UtilityTellsThePointersPhases()
    {
        Engine.Clear();
        // Sets the pointer, advances exactly one frame, then reads the phase that Utility reports.
        TouchPhase Phase(float x, bool down)
        {
            Engine.SetPointer(x, 0, down);
            Engine.Frame();
            return Utility.getTouched_Phase2D(0);
        }
        Assert.Equal(TouchPhase.Began, Phase(10, true));
        Assert.Equal(TouchPhase.Moved, Phase(20, true));
        Assert.Equal(TouchPhase.Stationary, Phase(20, true));
        Assert.Equal(TouchPhase.Ended, Phase(20, false));
        // isTouched still holds in the frame of release and clears one frame later.
        Assert.True(Utility.isTouched());
        Engine.Frame();
        Assert.False(Utility.isTouched());
    }
}
