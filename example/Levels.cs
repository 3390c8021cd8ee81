// The host's part of each level, which Unity's scenes do in the app: the objects the scripts use,
// named as the scripts and the typed input find them, with their inspector fields wired.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Makes a new object with that name, gives it one component of type T and returns the
    /// component. With no parent the object is a root. The GameObject constructor adds the object
    /// to the host's list, so GameObject.Find sees it at once.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    public static void Build(string level)
    {
        // A level name not listed here builds nothing, so the scene stays empty after the host has
        // cleared it.
        switch (level)
        {
            case "PreMenu": Add<PreMenu>("PreMenu"); break;
            case "Menu": BuildMenu(); break;
            case "Setting": Add<MoveScene>("Setting").sceneName = "Menu"; break;
            // The background sprite is a root object of its own, and the controller reaches it
            // only through this field.
            case "ModeSelect": Add<ModeSelectUICtrl>("ModeSelectUI").Background = Add<UISprite>("Background"); break;
            case "Tutorial":
                // Tilt and CameraCtrl share the one object named Camera, which is the name the
                // tests use to look up its Transform.
                Add<Tilt>("Camera").gameObject.AddComponent<CameraCtrl>();
                break;
            case "TouchMode": BuildTouchMode(); break;
        }
    }

    static void BuildMenu()
    {
        var ui = Add<MenuUIManager>("MenuUI");
        Add<DownloadManager>("DownloadManager");
        var grid = new GameObject("Grid").transform;
        grid.parent = Add<UIPanel>("ScrollView").transform;
        // Each array has one entry per video, four in all. Names count from 1, so index 0 gets
        // Progress1, Sprite 1 and so on.
        ui.progressbar = new UIProgressBar[4];
        ui.percent = new UILabel[4];
        ui.ColorSprite = new UISprite[4];
        ui.ImgDownload = new GameObject[4];
        ui.ImgDownloadStop = new GameObject[4];
        ui.Volume = new UILabel[4];
        ui.CenterBtn = new UISprite[4];
        for (int i = 0; i < 4; i++)
        {
            string n = (i + 1).ToString();
            ui.progressbar[i] = Add<UIProgressBar>("Progress" + n);
            ui.percent[i] = Add<UILabel>("Percent" + n);
            // Only the thumbnails are children of Grid under ScrollView. They start 500 apart in
            // x, at 0, 500, 1000 and 1500, and each CoverFlow gets its thumbnail's 1-based number.
            ui.ColorSprite[i] = Add<UISprite>("Sprite " + n, grid);
            ui.ColorSprite[i].transform.localPosition = new Vector3(500 * i, 0, 0);
            ui.ColorSprite[i].gameObject.AddComponent<CoverFlow>().idx = i + 1;
            // A click on a thumbnail goes to its ButtonMoveScene, which is set to load ModeSelect;
            // the sprite field points back at the thumbnail's own object.
            var click = ui.ColorSprite[i].gameObject.AddComponent<ButtonMoveScene>();
            click.sprite = ui.ColorSprite[i].gameObject;
            click.sceneName = "ModeSelect";
            ui.ImgDownload[i] = new GameObject("Download" + n);
            ui.ImgDownloadStop[i] = new GameObject("Stop" + n);
            ui.Volume[i] = Add<UILabel>("Size" + n);
            ui.CenterBtn[i] = Add<UISprite>("Dot" + n);
        }
        ui.ThumSubject = Add<UILabel>("Subject");
        ui.ThumInfo = Add<UILabel>("Info");
        ui.noti = new GameObject("Notice");
        ui.emptySprite = Add<UISprite>("Empty");
        Add<OptionButton>("Option");
    }

    static void BuildTouchMode()
    {
        var ctrl = Add<TouchModeUICtrl>("TouchModeUI");
        var drag = Add<TouchDrag>("Camera");
        // Play, Pause, the slider and the background touch area all hang under Controls, so
        // switching the object given to ctrl.UI switches them together through activeInHierarchy.
        var controls = new GameObject("Controls").transform;
        var play = Add<PlayAndPauseButton>("Play", controls);
        var pause = Add<PlayAndPauseButton>("Pause", controls);
        var slider = Add<UISlider>("SeekSlider", controls);
        var seek = slider.gameObject.AddComponent<SeekSlider>();
        var background = Add<EmptyScreenTouch>("Background", controls);
        var video = Add<MediaPlayerCtrl>("Video");
        var player = video.gameObject.AddComponent<MediaPlayerCtrlTouchMode>();
        ctrl.UI = controls.gameObject;
        ctrl.TD = drag;
        ctrl.PlayButton = play.gameObject;
        ctrl.m_camera = drag.gameObject.AddComponent<Camera>();
        drag.TMUC = ctrl;
        // Each button's Button field points at the other one: Play at Pause, and Pause at Play.
        foreach (var button in new[] { play, pause })
        {
            button.Button = (button == play ? pause : play).gameObject;
            button.self = button.gameObject;
            button.MPCT = player;
            button.TMUC = ctrl;
        }
        seek.PauseButton = pause.gameObject;
        seek.PlayButton = play.gameObject;
        seek.TD = drag;
        seek.MPCT = player;
        background.UICtrl = ctrl;
        player.MediaPlayer = video;
        player.Slider = slider;
    }
}
