// Stand-in for the video player plugin. Decoding and drawing video is a renderer and is not
// rebuilt: the duration is the file's length, and the position moves a fixed step each frame
// while playing.
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    const long Step = 1048576;
    long duration, position;
    bool playing;

    /// <summary>A missing file loads nothing.</summary>
    public void Load(string path)
    {
        playing = false;
        position = 0;
        duration = File.Exists(path) ? new FileInfo(path).Length : 0;
    }

    public void Play() { playing = duration > 0; }
    public void Pause() { playing = false; }
    public bool IsPlaying() { return playing; }
    public void SeekTo(long newPosition) { position = newPosition; }
    public long GetSeekPosition() { return position; }
    public long GetDuration() { return duration; }

    void Update()
    {
        if (playing) position = System.Math.Min(position + Step, duration);
    }
}
