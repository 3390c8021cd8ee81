/*
 * Drives the TouchMode scene through World's helpers: each test loads it with a full-size slot 0
 * video, then feeds in touches, taps, frames and messages, and checks the camera's yaw, whether
 * the controls are shown, and playback against the seek slider.
 */
using UnityEngine;
using Xunit;

public class TouchModeTests
{
    static TouchModeUICtrl LoadTouchMode()
    {
        // Slot 0 gets a file of its full size, and spriteIndex is set to 1 before the level loads.
        World.Video(0, World.FullSize[0]);
        PlayerPrefs.SetInt("spriteIndex", 1);
        World.Load("TouchMode");
        World.Frames(1);
        return World.Get<TouchModeUICtrl>("TouchModeUI");
    }

    [Fact]
    public void DragTurnsTheViewAndATapShowsTheControlsFor200Frames()
    {
        var ui = LoadTouchMode();
        var view = World.Get<Transform>("Camera");
        World.Touch(TouchPhase.Began);
        World.Touch(TouchPhase.Moved, 80, 0);
        World.Touch(TouchPhase.Ended);
        Assert.Equal(350, view.rotation.eulerAngles.y);
        Assert.False(ui.UI.activeSelf);

        World.Tap();
        Assert.True(ui.UI.activeSelf);
        World.Touch(TouchPhase.Began);
        World.Touch(TouchPhase.Moved, 80, 0);
        // With the controls shown, the same drag no longer turns the view.
        Assert.Equal(350, view.rotation.eulerAngles.y);

        World.Send("Camera", "ReCenter");
        Assert.Equal(0, view.rotation.eulerAngles.y);
        // The controls outlast 200 frames after the tap and hide on the 201st.
        World.Frames(200);
        Assert.True(ui.UI.activeSelf);
        World.Frames(1);
        Assert.False(ui.UI.activeSelf);
        // From the recentred 0, a drag of 8 gives 359, a tenth of the first turn.
        World.Touch(TouchPhase.Moved, 8, 0);
        Assert.Equal(359, view.rotation.eulerAngles.y);
    }

    [Fact]
    public void ControlsHideOnEmptyTapMousePressOrEmptyClickButNotOnAButton()
    {
        var ui = LoadTouchMode();
        World.Tap();
        var background = World.Get<EmptyScreenTouch>("Background");
        // With Background's EmptyScreenTouch off, a tap spanning a buttonClick keeps the controls
        // shown, while a plain tap still hides them.
        background.enabled = false;
        World.Touch(TouchPhase.Began);
        World.Send("TouchModeUI", "buttonClick");
        World.Touch(TouchPhase.Ended);
        Assert.True(ui.UI.activeSelf);
        World.Tap();
        Assert.False(ui.UI.activeSelf);

        background.enabled = true;
        World.Tap();
        // A mouse press hides the controls within one frame.
        Host.mouse = true;
        World.Frames(1);
        Assert.False(ui.UI.activeSelf);
        World.Tap();
        World.Send("TouchModeUI", "EmptyClick");
        Assert.False(ui.UI.activeSelf);
    }

    [Fact]
    public void PlaybackFollowsThePlayPauseButtonsAndTheSeekSlider()
    {
        var ui = LoadTouchMode();
        var video = World.Get<MediaPlayerCtrl>("Video");
        var slider = World.Get<MediaPlayerCtrlTouchMode>("Video").Slider;
        Assert.True(video.IsPlaying());
        World.Frames(1);
        Assert.Equal((float)video.GetSeekPosition() / World.FullSize[0], slider.value);
        Assert.True(slider.value > 0);

        World.Tap();
        World.Frames(3);
        World.Send("Pause", "OnClick");
        Assert.False(video.IsPlaying());
        Assert.Equal(0, ui.WaitingTime);
        Assert.True(ui.PlayButton.activeSelf);
        World.Send("Play", "OnClick");
        Assert.True(video.IsPlaying());
        Assert.True(GameObject.Find("Pause") != null && GameObject.Find("Play") == null);

        // Half the slider seeks to half the file size, compared to six decimal places.
        slider.value = 0.5f;
        World.Send("SeekSlider", "OnClick");
        Assert.Equal(0.5, (double)video.GetSeekPosition() / World.FullSize[0], 6);
    }
}
