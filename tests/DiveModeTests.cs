/*
 * Checks the dive-mode tutorial: tilting the head to 270 loads Menu, a held tilt window runs out,
 * and a moved touch turns the Camera only on Android.
 */
using UnityEngine;
using Xunit;

public class DiveModeTests
{
    static void Head(float roll, int frames)
    {
        Cardboard.SDK.HeadRotation = Quaternion.Euler(new Vector3(0, 0, roll));
        World.Frames(frames);
    }

    [Fact]
    public void TiltBackLoadsMenuAndAndroidDragTurnsTheCamera()
    {
        World.Load("Tutorial");
        Head(0, 1);
        World.Touch(TouchPhase.Moved, 30, 10);
        var e = World.Get<Transform>("Camera").rotation.eulerAngles;
        Assert.Equal((0, 30, 10), (e.x, e.y, e.z));
        Head(270, 1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TiltWindowRunsOutAndCameraStaysOffAndroid()
    {
        // With the head held at 90, 58 frames still let the tilt to 270 load Menu, but 59 frames
        // leave the level on Tutorial, so the window ends between the two.
        foreach (var (frames, level) in new[] { (58, "Menu"), (59, "Tutorial") })
        {
            World.Load("Tutorial");
            Head(0, 1);
            Head(90, frames);
            Head(270, 1);
            Assert.Equal(level, Application.loadedLevelName);
        }
        Application.platform = RuntimePlatform.LinuxPlayer;
        World.Touch(TouchPhase.Moved, 30, 10);
        Application.platform = RuntimePlatform.Android;
        Assert.Equal(0, World.Get<Transform>("Camera").rotation.eulerAngles.y);
        Head(0, 0);
    }
}
