/*
 * Runs the menu and mode-select levels through World. Size labels and thumbnail colours follow the
 * local files, and scrolling recentres the carousel and updates its text and buttons. Clicks and
 * Escape load the expected levels, and Escape quits only after five frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// One frame lets every script run Start before the test reads the menu.
    /// </summary>
    static void LoadMenu(int centerIndex)
    {
        PlayerPrefs.SetInt("centerIndex", centerIndex);
        World.Load("Menu");
        World.Frames(1);
    }

    [Fact]
    public void VideoListShowsSizesAndThumbnailsByFile()
    {
        World.Video(0, World.FullSize[0]);
        World.Video(1, World.FullSize[1] - 1);
        World.Video(2, -1);
        // The size labels depend on Screen.width, so the menu is loaded again for each width; 1280
        // comes last so the default width is restored.
        var sizes = new[] { (1920, "435MB 306MB 425MB 464MB"), (2560, "688MB 488MB 675MB 732MB"), (1280, "313MB 222MB 304MB 331MB") };
        foreach (var (width, labels) in sizes)
        {
            Screen.width = width;
            LoadMenu(0);
            Assert.Equal(labels, string.Join(" ", World.Menu.Volume.Select(l => l.text)));
        }
        var menu = World.Menu;
        Assert.Equal("01_list_thum01_color", menu.ColorSprite[0].spriteName);
        // A file one byte short of FullSize still counts as not downloaded, so its thumbnail stays
        // black.
        Assert.Equal("01_list_thum02_black", menu.ColorSprite[1].spriteName);
        Assert.Equal("01_list_thum03_black", menu.ColorSprite[2].spriteName);
        Assert.False(menu.ImgDownload[0].activeSelf);
        // The notice shows while any of the four videos is incomplete and hides once all of them
        // are full.
        Assert.True(menu.noti.activeSelf);

        for (int i = 0; i < 4; i++) World.Video(i, World.FullSize[i]);
        LoadMenu(0);
        Assert.False(World.Menu.noti.activeSelf);
    }

    [Fact]
    public void CarouselCentresTheScrolledThumbnail()
    {
        for (int i = 0; i < 4; i++) World.Video(i, -1);
        LoadMenu(3);
        World.Frames(4);
        var menu = World.Menu;
        // centerIndex 3 puts the third thumbnail at x 0, with the others still 500 apart.
        Assert.Equal(new float[] { -1000, -500, 0, 500 }, menu.ColorSprite.Select(s => s.transform.localPosition.x));

        // An offset of 495 lies next to the fourth thumbnail's x of 500, which makes it the
        // centre: index 4 is saved and its title and running time are shown.
        World.Get<UIPanel>("ScrollView").clipOffset = new Vector2(495, 0);
        World.Frames(1);
        Assert.Equal("WALTZ", menu.ThumSubject.text);
        Assert.Equal("Running Time4:50", menu.ThumInfo.text);
        Assert.Equal(4, PlayerPrefs.GetInt("centerIndex"));
        // Only the centre's dot is dark (red below 0.5), and only the centre's download button
        // shows, though no video has a file.
        Assert.Equal(new[] { false, false, false, true }, menu.CenterBtn.Select(b => b.color.r < 0.5f));
        Assert.Equal(new[] { false, false, false, true }, menu.ImgDownload.Select(b => b.activeSelf));
        float alpha = menu.ThumInfo.alpha;
        World.Frames(1);
        // The info text fades in, so its alpha rises from one frame to the next.
        Assert.True(alpha > 0 && menu.ThumInfo.alpha > alpha);
    }

    [Fact]
    public void ButtonsFollowTheCentreFlagsAndDownloadingState()
    {
        World.Video(0, -1);
        World.Video(1, -1);
        LoadMenu(0);
        var menu = World.Menu;
        // 5 clears the only flag: every button and the text hide.
        World.Send("MenuUI", "ThumInfoChange", 5);
        Assert.DoesNotContain(true, menu.ImgDownload.Concat(menu.ImgDownloadStop).Select(b => b.activeSelf));
        Assert.Equal(0, menu.ThumInfo.alpha);
        Assert.Equal(0, menu.ThumSubject.alpha);
        // No download button while another download runs.
        PlayerPrefs.SetInt("Downloading", 1);
        World.Send("MenuUI", "ThumInfoChange", 2);
        Assert.False(menu.ImgDownload[1].activeSelf);
        PlayerPrefs.SetInt("Downloading", 0);
        World.Send("MenuUI", "ThumInfoChange", 2);
        Assert.True(menu.ImgDownload[1].activeSelf);
    }

    [Fact]
    public void OptionsOpenAndEscapeReturns()
    {
        LoadMenu(0);
        World.Send("Option", "OnClick");
        World.Frames(1);
        Assert.Equal("Setting", Application.loadedLevelName);
        // Escape in the Setting level returns to Menu.
        Host.keys.Add(KeyCode.Escape);
        World.Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);

        // OptionBtn also loads Setting, and it sets AccessOption to 1.
        PlayerPrefs.SetInt("AccessOption", 0);
        World.Frames(1);
        World.Send("MenuUI", "OptionBtn");
        World.Frames(1);
        Assert.Equal("Setting", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("AccessOption"));
    }

    [Fact]
    public void ThumbnailClickChoosesItsVideoUnlessBlack()
    {
        World.Video(0, -1);
        World.Video(1, World.FullSize[1]);
        PlayerPrefs.SetInt("spriteIndex", 0);
        LoadMenu(0);
        World.Send("Sprite 1", "OnClick");
        World.Frames(1);
        // Sprite 1's video has no file, so clicking it neither leaves Menu nor sets spriteIndex.
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("spriteIndex"));
        World.Send("Sprite 2", "OnClick");
        World.Frames(1);
        Assert.Equal("ModeSelect", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("spriteIndex"));
    }

    [Fact]
    public void ModeSelectShowsTheVideoAndLoadsTheMode()
    {
        PlayerPrefs.SetInt("spriteIndex", 3);
        foreach (var (click, level) in new[] { ("DiveModeClick", "Tutorial"), ("TouchModeClick", "TouchMode"), ("BackBtnClick", "Menu") })
        {
            World.Load("ModeSelect");
            World.Frames(1);
            // spriteIndex 3 selects the third background, and each mode button loads its own
            // level.
            Assert.Equal("02_mode_bg03", World.Get<UISprite>("Background").spriteName);
            World.Send("ModeSelectUI", click);
            World.Frames(1);
            Assert.Equal(level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void EscapeQuitsOnlyAfterTheFirstFiveFrames()
    {
        LoadMenu(0);
        // Downloading is set to 1 so the test can see that quitting clears it.
        PlayerPrefs.SetInt("Downloading", 1);
        for (int i = 0; i < 4; i++)
        {
            Host.keys.Add(KeyCode.Escape);
            World.Frames(1);
        }
        Assert.False(Host.quit);
        Host.keys.Add(KeyCode.Escape);
        World.Frames(1);
        Assert.True(Host.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("Downloading"));
        // quit is shared static state, so it is reset here to let later tests run frames.
        Host.quit = false;
    }
}
