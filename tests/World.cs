using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state for the whole run, as the app does in one process, so the tests
// share one world and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    public static readonly string[] Files = { "waltzmv", "onemorestep", "smallworld", "waltz" };
    public static readonly long[] FullSize = { 313056988, 222679489, 304040241, 331872549 };

    static World()
    {
        Application.persistentDataPath = Folder("data");
        Application.platform = RuntimePlatform.Android;
        Host.BuildLevel = Levels.Build;
        // DownloadManager keeps its first instance, started here at the default width.
        Host.Load("Menu");
        Host.Frame();
    }

    /// <summary>An empty folder beside the test build, made anew each run.</summary>
    public static string Folder(string name)
    {
        string path = Path.Combine(System.AppContext.BaseDirectory, name);
        if (Directory.Exists(path)) Directory.Delete(path, true);
        return Directory.CreateDirectory(path).FullName;
    }

    public static void Load(string level) { Host.Load(level); }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    public static MenuUIManager Menu => Get<MenuUIManager>("MenuUI");

    public static void Send(string name, string method, object value = null) { GameObject.Find(name).SendMessage(method, value); }

    /// <summary>Runs one frame with the first touch in phase.</summary>
    public static void Touch(TouchPhase phase, float dx = 0, float dy = 0)
    {
        Host.touch = new Touch { phase = phase, deltaPosition = new Vector2(dx, dy) };
        Host.Frame();
    }

    public static void Tap()
    {
        Touch(TouchPhase.Began);
        Touch(TouchPhase.Ended);
    }

    public static string VideoPath(int slot) { return Application.persistentDataPath + "/" + Files[slot] + ".mp4"; }

    /// <summary>A sparse video file of size bytes in slot 0..3, or none when size is negative.</summary>
    public static void Video(int slot, long size)
    {
        File.Delete(VideoPath(slot));
        if (size >= 0)
            using (var f = File.Create(VideoPath(slot))) f.SetLength(size);
    }
}
