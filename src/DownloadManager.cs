/*
 * Downloads four video files into persistent storage with one coroutine per file, resuming partial
 * files and letting each be cancelled. Start picks a resolution from the screen width and builds
 * source URLs and target paths. The button methods clear or set a per-file cancel flag and start
 * DownloadFile. DownloadFile streams the response to disk and, when it ends uncancelled, compares
 * the file length with a table of expected sizes before sending DownloadDone to MenuUI. Only the
 * first instance created is kept across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using System;

public class DownloadManager : MonoBehaviour
{
    private long startPoint;
    int videoSize;

    string rootSourcePath = "http://cdn.media.example/media/";
    string[] sourcePath = new string[4];
    /// <summary>
    /// Expected byte counts, one row per file index and one column per resolution, chosen by
    /// videoSize / 2: 1 gives column 0, 2 gives 1 and 4 gives 2.
    /// </summary>
    int[,] resultSize = { //hd,fhd,uhd
                          { 313056988, 435687990, 688211163 },
                          { 222679489, 306504129, 488617984 },
                          { 304040241, 425480713, 675346401 },
                          { 331872549, 464145301, 732884592 }

                        };
    string[] targetPath = new string[4];

    bool[] downloadCanceled = new bool[4];

    int index;
    static private int count = 0;

    void Awake()
    {
        // The static counter numbers every instance awakened, so only the very first is kept
        // across scenes.
        index = count++;
        if (index == 0)
        {
            // 딱 하나만 놔두고, 생성된 다른 instance는 삭제한다.
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            // 생성된 instance 중 하나를 제외하고 나머지는 삭제한다.
            Destroy(transform.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        // A 1920-wide screen gives videoSize 2, so sourcePath[0] ends in "waltzmv2k.mp4".
        if (Screen.width >= 2560)
        {
            videoSize = 4;
        }
        else if (Screen.width >= 1920)
        {
            videoSize = 2;
        }
            else if (Screen.width < 1920)
            {
                videoSize = 1;
            }

        targetPath[0] = Application.persistentDataPath + "/waltzmv.mp4";
        targetPath[1] = Application.persistentDataPath + "/onemorestep.mp4";
        targetPath[2] = Application.persistentDataPath + "/smallworld.mp4";
        targetPath[3] = Application.persistentDataPath + "/waltz.mp4";

        sourcePath[0] = rootSourcePath + "waltzmv" + videoSize + "k.mp4";
        sourcePath[1] = rootSourcePath + "onemorestep" + videoSize + "k.mp4";
        sourcePath[2] = rootSourcePath + "smallworld" + videoSize + "k.mp4";
        sourcePath[3] = rootSourcePath + "waltzcon" + videoSize + "k.mp4";
    }

    IEnumerator DownloadFile(int idx)
    {
        Uri url = new Uri(sourcePath[idx]);
        Stream outputFileStream = null;

        // An existing file is treated as partial: its length becomes the resume offset and new
        // bytes are appended after it.
        if (File.Exists(targetPath[idx]))
        {
            startPoint = new FileInfo(targetPath[idx]).Length;
            outputFileStream = File.Open(targetPath[idx], FileMode.Append);
        }
        else
        {
            outputFileStream = File.Create(targetPath[idx]);
            startPoint = 0;
        }
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
        // Requests only bytes from startPoint onward, so a 100-byte partial file asks for byte 100
        // to the end.
        req.AddRange((int)startPoint);
        outputFileStream.Seek(startPoint, SeekOrigin.Begin);

        // The file is closed, and its last bytes written, when the request ends or throws.
        using (outputFileStream)
        using (WebResponse response = req.GetResponse())
        {
            using (Stream responseStream = response.GetResponseStream())
            {
                byte[] buffer = new byte[1048576];     //1mb

                do
                {
                    // Each pass copies up to 1 MB, then yields a frame. The loop ends on a
                    // zero-byte read or when this index's cancel flag is set, and the flag is only
                    // seen after the yield.
                    int bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                    outputFileStream.Write(buffer, 0, bytesRead);

                    yield return null;      // progress 계산을 위해 1frame 양보

                    if (bytesRead <= 0)     break;
                    if (downloadCanceled[idx])  break;
                }
                while (true);
            }
        }
        // Resetting the flag keeps a later start for this index from stopping at once. Both
        // outcomes store 0 under "Downloading".
        if (downloadCanceled[idx])
        {
            PlayerPrefs.SetInt("Downloading", 0);
            Debug.Log(sourcePath[idx] + " file download canceled");
            downloadCanceled[idx] = false;
        }
        else
        {
            PlayerPrefs.SetInt("Downloading", 0);
            Debug.Log(sourcePath[idx] + " file download done");

            print(videoSize/2);

            // DownloadDone is sent only when the file is at least the expected size; a shorter
            // file sends nothing.
            if (fileCheck(targetPath[idx], idx, videoSize / 2))
            {
                print("success" + new FileInfo(targetPath[idx]).Length + "      " + resultSize[idx, videoSize / 2]);
                GameObject.Find("MenuUI").SendMessage("DownloadDone", idx);
            }
        }
        yield return null;      // 파일 다운로드 완료 후 1frame 양보 (원래 위치로 복귀)
    }

    private bool fileCheck(string filePath, int index, int sizeIndex)
    {
        if (File.Exists(filePath))
        {
            if (new FileInfo(filePath).Length < resultSize[index, sizeIndex])
            {
                return false;
            }
            else
                return true;
        }
        return false;
    }

    public void BtnClick()
    {
        downloadCanceled[0] = false;
        // The name-based start passes the index as the coroutine argument. The flag is cleared
        // first so a stale cancel does not end the new run.
        StartCoroutine("DownloadFile", 0);
    }

    public void BtnClick2()
    {
        downloadCanceled[1] = false;
        StartCoroutine("DownloadFile", 1);
    }

    public void BtnClick3()
    {
        downloadCanceled[2] = false;
        StartCoroutine("DownloadFile", 2);
    }

    public void BtnClick4()
    {
        downloadCanceled[3] = false;
        StartCoroutine("DownloadFile", 3);
    }

    public void BtnStopClick1()
    {
        // Only sets the flag. The running loop stops after its next frame yield, and the partial
        // file is kept for a later resume.
        downloadCanceled[0] = true;
    }

    public void BtnStopClick2()
    {
        downloadCanceled[1] = true;
    }

    public void BtnStopClick3()
    {
        downloadCanceled[2] = true;
    }

    public void BtnStopClick4()
    {
        downloadCanceled[3] = true;
    }
}
