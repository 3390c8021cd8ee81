using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void MenuLoadsOnTheThirtiethFrame()
    {
        string loaded = null;
        Host.BuildLevel = level => loaded = level;
        Host.Load("PreMenu");
        new GameObject("PreMenu").AddComponent<PreMenu>();
        World.Frames(29);
        Assert.Equal("PreMenu", loaded);
        World.Frames(1);
        Assert.Equal("Menu", loaded);
    }
}
