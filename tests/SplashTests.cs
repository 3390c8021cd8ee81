/*
 * Checks that the PreMenu level stays loaded for 29 frames and gives way to Menu on the thirtieth.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void MenuLoadsOnTheThirtiethFrame()
    {
        World.Load("PreMenu");
        World.Frames(29);
        Assert.Equal("PreMenu", Application.loadedLevelName);
        World.Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
