/*
 * Tests the menu's video downloads against the served folder. Each test serves a full-size file
 * with a marker byte and keeps a shorter local copy that ends in another marker. It then sends the
 * slot's download click and runs frames until the thumbnail turns to colour. Last it checks the
 * local file's length and bytes.
 */
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class DownloadTests
{
    static readonly string Served = World.Folder("served");

    /// <summary>
    /// Starts the server on a port the system picks (port 0) and makes it the default proxy, so the
    /// downloader's requests reach the served folder.
    /// </summary>
    static DownloadTests()
    {
        Directory.CreateDirectory(Served + "/media");
        var cdn = Cdn.Start(Served, "http://127.0.0.1:0");
        WebRequest.DefaultWebProxy = new WebProxy(cdn.Urls.First());
    }

    /// <summary>A new sparse file of size bytes with value written at offset at.</summary>
    static void Write(string path, long size, long at, byte value)
    {
        using (var f = File.Create(path))
        {
            f.SetLength(size);
            f.Position = at;
            f.WriteByte(value);
        }
    }

    /// <summary>
    /// For slot 0 with 8 &lt;&lt; 20 missing, the local file is 8 MiB short of FullSize[0] and ends
    /// in 0xAA, while the served byte at that offset is 0x33. centerIndex counts from 1, so slot +
    /// 1 centres this slot's thumbnail.
    /// </summary>
    static MenuUIManager StartDownload(int slot, long missing, string click)
    {
        long partial = World.FullSize[slot] - missing;
        Write(Served + "/media/" + World.Files[slot] + "1k.mp4", World.FullSize[slot], partial, 0x33);
        Write(World.VideoPath(slot), partial, partial - 1, 0xAA);
        PlayerPrefs.SetInt("centerIndex", slot + 1);
        World.Load("Menu");
        World.Frames(1);
        World.Send("MenuUI", click, 0);
        World.Frames(1);
        return World.Menu;
    }

    static void FramesUntilColor(MenuUIManager menu, int slot)
    {
        // The loop stops after at most 1000 frames, so a stalled download ends in failed asserts
        // instead of a hang.
        for (int i = 0; i < 1000 && menu.ColorSprite[slot].spriteName.EndsWith("_black"); i++) World.Frames(1);
    }

    [Fact]
    public void DownloadAppendsTheServersBytesToThePartialFile()
    {
        for (int i = 1; i < 4; i++) World.Video(i, World.FullSize[i]);
        long partial = World.FullSize[0] - (8 << 20);
        var menu = StartDownload(0, 8 << 20, "BtnClick");
        Assert.Equal(1, menu.progressbar[0].alpha);
        Assert.InRange(menu.progressbar[0].value, 0.97f, 1f);
        Assert.Matches("^9[789]%$", menu.percent[0].text);
        Assert.True(menu.noti.activeSelf);

        FramesUntilColor(menu, 0);
        Assert.Equal("01_list_thum01_color", menu.ColorSprite[0].spriteName);
        Assert.False(menu.ImgDownloadStop[0].activeSelf);
        Assert.False(menu.noti.activeSelf);
        using (var file = File.OpenRead(World.VideoPath(0)))
        {
            Assert.Equal(World.FullSize[0], file.Length);
            file.Position = partial - 1;
            // 0xAA followed by 0x33 shows that the server's bytes were appended at the old length
            // and did not overwrite the file from its start.
            Assert.Equal((0xAA, 0x33), (file.ReadByte(), file.ReadByte()));
        }
    }

    [Fact]
    public void StopKeepsThePartialFileAndALaterDownloadResumesIt()
    {
        var menu = StartDownload(1, 20 << 20, "BtnClick2");
        World.Send("MenuUI", "BtnStopClick2");
        World.Frames(1);
        long kept = new FileInfo(World.VideoPath(1)).Length;
        World.Frames(3);
        Assert.Equal(kept, new FileInfo(World.VideoPath(1)).Length);
        Assert.True(kept < World.FullSize[1]);
        Assert.Equal(0, menu.progressbar[1].alpha);
        Assert.Equal(0, menu.percent[1].alpha);
        Assert.True(menu.ImgDownload[1].activeSelf);
        Assert.False(menu.ImgDownloadStop[1].activeSelf);

        World.Send("MenuUI", "BtnClick2");
        FramesUntilColor(menu, 1);
        Assert.Equal(World.FullSize[1], new FileInfo(World.VideoPath(1)).Length);
    }

    [Fact]
    public void AResumeAfterAFailedRequestCompletesThePartialFile()
    {
        string served = Served + "/media/" + World.Files[2] + "1k.mp4";
        var menu = StartDownload(2, 100, "BtnStopClick3");
        // With the served file moved away, the first resume's request fails. Once the file is
        // back, a stop and a new click still complete it.
        File.Move(served, served + ".later");
        World.Send("MenuUI", "BtnClick3");
        World.Frames(1);
        World.Send("MenuUI", "BtnStopClick3");
        File.Move(served + ".later", served);
        World.Send("MenuUI", "BtnClick3");
        FramesUntilColor(menu, 2);
        Assert.Equal(World.FullSize[2], new FileInfo(World.VideoPath(2)).Length);
    }

    [Fact]
    public void MenuKeepsOnlyTheFirstDownloadManager()
    {
        World.Load("Menu");
        var first = GameObject.Find("DownloadManager");
        World.Load("Menu");
        Assert.Same(first, Assert.Single(Host.Objects, o => o.name == "DownloadManager"));
    }
}
