/*
 * Runs the main menu's list of four videos: each video has a download state, a progress display
 * and an info panel. Start picks a size tier from the screen width. It then marks a video as
 * downloaded when its file in persistentDataPath has reached the expected byte count. The start
 * and stop buttons set per-video flags and forward the same message to the "DownloadManager"
 * object, and Update polls the growing file to draw progress. PlayerPrefs keys "Downloading" and
 * "centerIndex" carry state between this script and others. DownloadDone refreshes the
 * notification and, given an index, resets that video's UI.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour {
	public UIProgressBar[] progressbar;
	public GameObject noti;
	public UILabel[] percent;
	public UISprite[] ColorSprite;
	public GameObject[] ImgDownload;
	public GameObject[] ImgDownloadStop;

	/// <summary>
	/// Expected byte sizes per video, with rows in targetPath order and one column per size tier.
	/// The column is videoSize/2, so tiers 1, 2 and 4 pick columns 0, 1 and 2.
	/// </summary>
	int[,] resultSize = new int[,] { { 313056988, 435687990, 688211163 }, // waltzmv
										 { 222679489, 306504129, 488617984 }, // onemorestep
										 { 304040241, 425480713, 675346401 }, // smallworld
										 { 331872549, 464145301, 732884592 }}; // waltz
	string[] targetPath = new string[4];
	/// <summary>
	/// Per-video flags for the info labels. While any flag is set, Update raises the labels' alpha;
	/// ThumInfoChange sets and clears the flags.
	/// </summary>
	bool[] ThumInfoIdx = new bool[4];
	public UILabel ThumSubject;
	public UILabel ThumInfo;
	public UILabel[] Volume;
	int videoSize;
	public UISprite[] CenterBtn;
	public UISprite emptySprite;
	/// <summary>
	/// Counts the frames in which Update re-lays out the carousel around centerIndex; when it
	/// reaches zero, that entry's info is applied.
	/// </summary>
	int wait = 5;
	/// <summary>
	/// Static, so the per-video download flags outlive a reload of this scene while the instance
	/// fields are rebuilt.
	/// </summary>
	static bool[] DownloadingCheck = new bool[4];

	Color defaultColor = new Color(0.58431375f, 0.58431375f, 0.58431375f);
	Color selectColor = new Color(0.27058825f, 0.27058825f, 0.27058825f);
	
	public void OptionBtn(){
		PlayerPrefs.SetInt("AccessOption",1);
		Application.LoadLevel("Setting");
	}

	void Start () {
		// Clears the shared flag that hideImg checks before it shows a download icon.
		PlayerPrefs.SetInt ("Downloading", 0);
		if (Screen.width >= 2560) 
						videoSize = 4; 
		else if (Screen.width >= 1920)
						videoSize = 2; 
		else if (Screen.width < 1920)
						videoSize = 1; 

		targetPath [0] = Application.persistentDataPath + "/waltzmv.mp4";
		targetPath [1] = Application.persistentDataPath + "/onemorestep.mp4";
		targetPath [2] = Application.persistentDataPath + "/smallworld.mp4";
		targetPath [3] = Application.persistentDataPath + "/waltz.mp4";
		// Runs from 1 to 4 because the sprite names are numbered 01 to 04; the arrays are indexed
		// with i-1.
		for(int i=1;i<5;i++){
			// Integer division truncates to whole megabytes, e.g. 313056988 shows as 313MB.
			Volume[i-1].text=resultSize[i-1,videoSize/2]/1000000+"MB";
			progressbar [i-1].alpha = 0;
			percent [i-1].alpha = 0;
			ColorSprite[i-1].GetComponent<UISprite>().spriteName = "01_list_thum0"+i+"_black";
			ImgDownloadStop[i-1].SetActive(false);
			// A file that has already reached full size gets the color thumbnail and no download
			// icon.
			if (fileCheck (targetPath [i - 1], i-1)) {
				ColorSprite[i-1].GetComponent<UISprite>().spriteName = "01_list_thum0"+i+"_color";
				progressbar [i-1].alpha = 0;
				percent [i-1].alpha = 0;
				ImgDownload[i-1].SetActive(false);
			}
		}
		hideImg (0);
		// A stored 0 means no entry was saved, so the first video is shown.
		if (PlayerPrefs.GetInt ("centerIndex") == 0) {
			ThumInfoChange(1);
			ThumInfoIdx[0]=true;
		}
		else {
			ThumInfoChange(PlayerPrefs.GetInt ("centerIndex"));
		}
		// Passing -1 only refreshes the all-downloaded notification.
		DownloadDone (-1);
	}
	
	void Update () {
		// Keeps emptySprite placed on the fourth thumbnail.
		emptySprite.transform.localPosition = ColorSprite [3].transform.localPosition;
		if (wait > 0) {
						int center = PlayerPrefs.GetInt ("centerIndex");
						wait--;
						if (wait == 0)
								ThumInfoChange (center);

						for (int i = 1; i < 5; i++) {
								// Puts the centered entry at x 0 and its neighbours 500 apart. For
								// example, center 2 places sprite 1 at 0, sprites 2 and 3 at 500
								// and 1000, and sprite 0 at -500.
								if (i == center) {
										print (ColorSprite.Length);
										ColorSprite [i - 1].transform.localPosition = new Vector3 (0, 0, 0);
										for (int ii = i; ii<ColorSprite.Length; ii++)
												ColorSprite [ii].transform.localPosition = new Vector3 ((ii + 1- i) * 500, 0, 0);
										for (int ii=i-2; ii>=0; ii--)
												ColorSprite [ii].transform.localPosition = new Vector3 ((i - ii - 1) * -500, 0, 0);
								}

						}
				}
		else if (Input.GetKey (KeyCode.Escape)) { // 타이틀에서 android backkey 눌렸을 때
						PlayerPrefs.SetInt ("Downloading", 0);
						Application.Quit ();
				}

		// Progress is the current file length divided by the expected size: a file at half its
		// size shows 0.5 on the bar and "50%".
		for(int i=0; i<4; i++){
			if(DownloadingCheck[i] && System.IO.File.Exists(targetPath[i])){
							
						    System.IO.FileInfo fInfo = new System.IO.FileInfo(targetPath[i]);
							float curSize = fInfo.Length;
							float percentage = curSize / resultSize[i,videoSize/2];
							progressbar[i].alpha=1;
							progressbar[i].value =percentage;
							percent[i].alpha=1;
							percent[i].text =(int)(percentage*100)+"%";
				}
			// Each set flag adds 0.05 per frame, so the alpha grows faster when several flags are
			// set.
			if(ThumInfoIdx[i]){
				ThumInfo.alpha+=0.05f;
				ThumSubject.alpha+=0.05f;
			}
		}
	}
	/// <summary>
	/// Starts the download for slot 0 by hiding its download icon and showing its stop icon; the
	/// other three methods do the same for their slots.
	/// </summary>
	public void BtnClick(int a){
			PlayerPrefs.SetInt ("Downloading", 1);
			DownloadingCheck [0] = true;
			ImgDownload [0].SetActive (false);
			ImgDownloadStop [0].SetActive (true);
			GameObject.Find ("DownloadManager").SendMessage ("BtnClick");
	}
	public void BtnClick2(){
			PlayerPrefs.SetInt ("Downloading", 1);
			DownloadingCheck [1] = true;
			ImgDownload [1].SetActive (false);
			ImgDownloadStop [1].SetActive (true);
			GameObject.Find ("DownloadManager").SendMessage ("BtnClick2");
	}
	
	public void BtnClick3(){
			PlayerPrefs.SetInt ("Downloading", 1);
			DownloadingCheck [2] = true;
			ImgDownload [2].SetActive (false);
			ImgDownloadStop [2].SetActive (true);
			GameObject.Find ("DownloadManager").SendMessage ("BtnClick3");
	}
	
	public void BtnClick4(){
			PlayerPrefs.SetInt ("Downloading", 1);
			DownloadingCheck [3] = true;
			ImgDownload [3].SetActive (false);
			ImgDownloadStop [3].SetActive (true);
			GameObject.Find ("DownloadManager").SendMessage ("BtnClick4");
	}
	/// <summary>
	/// Sets the shared flag back to 0 and hides the progress display before forwarding the stop
	/// message.
	/// </summary>
	public void BtnStopClick1(){
		PlayerPrefs.SetInt ("Downloading", 0);
		DownloadingCheck [0] = false;
		ImgDownload [0].SetActive (true);
		ImgDownloadStop [0].SetActive (false);
		percent[0].alpha=0;
		progressbar[0].alpha=0;
		GameObject.Find ("DownloadManager").SendMessage ("BtnStopClick1");
	}
	public void BtnStopClick2(){
		PlayerPrefs.SetInt ("Downloading", 0);
		DownloadingCheck [1] = false;
		ImgDownload [1].SetActive (true);
		ImgDownloadStop [1].SetActive (false);
		percent[1].alpha=0;
		progressbar[1].alpha=0;
		GameObject.Find ("DownloadManager").SendMessage ("BtnStopClick2");
	}
	public void BtnStopClick3(){
		PlayerPrefs.SetInt ("Downloading", 0);
		DownloadingCheck [2] = false;
		ImgDownload [2].SetActive (true);
		ImgDownloadStop [2].SetActive (false);
		percent[2].alpha=0;
		progressbar[2].alpha=0;
		GameObject.Find ("DownloadManager").SendMessage ("BtnStopClick3");
	}
	public void BtnStopClick4(){
		PlayerPrefs.SetInt ("Downloading", 0);
		DownloadingCheck [3] = false;
		ImgDownload [3].SetActive (true);
		ImgDownloadStop [3].SetActive (false);
		percent[3].alpha=0;
		progressbar[3].alpha=0;
		GameObject.Find ("DownloadManager").SendMessage ("BtnStopClick4");
	}
	/// <summary>
	/// Returns true only if the file exists and is at least the expected size for the current tier;
	/// a missing or shorter file counts as not downloaded.
	/// </summary>
	bool fileCheck(string filePath, int index){
		if (System.IO.File.Exists (filePath)) {
			print ("file size : " + filePath + " result : " + resultSize [index, videoSize / 2]);
				System.IO.FileInfo fInfo = new System.IO.FileInfo(filePath);
						if (fInfo.Length < resultSize [index,videoSize/2 ]) 
								return false;
						else 
								return true;
		} else
						return false;
	}
	/// <summary>
	/// Counts the complete files and hides the notification once all four are present. With an
	/// index, it also clears that slot's flag and shows the color thumbnail.
	/// </summary>
	public void DownloadDone(int idx) {
		int count = 0;
		for (int i = 0; i<4; i++) {
						if (fileCheck (targetPath [i], i))
								count++;
		}
		if (count == 4)
			noti.SetActive(false);
		print ("noti : " + count);
		if (idx == -1)
						return;
		print("download done " + idx);
		DownloadingCheck [idx] = false;
		ImgDownloadStop [idx].SetActive (false);
		ColorSprite[idx].GetComponent<UISprite>().spriteName = "01_list_thum0"+(idx+1)+"_color";
		progressbar[idx].alpha=0;
		percent [idx].alpha = 0;
	}
	/// <summary>
	/// Darkens the button at idx and resets the other three to the default grey.
	/// </summary>
	public void CenterBtnChange(int idx){
		for (int i=0; i<4; i++) {
						if (i == idx)
								CenterBtn [i].color = selectColor;
						else
								CenterBtn [i].color = defaultColor;
				}
	}
	/// <summary>
	/// Values 1 to 4 select a video, fill in its text and show only that video's icon. Values 5 to
	/// 8 clear the flag of video idx-5.
	/// </summary>
	public void ThumInfoChange(int idx){
		if (idx == 1) {
						CenterBtnChange(idx-1);
						ThumInfoIdx[0]=true;
						ThumSubject.text ="'WALTZ' MUSIC VIDEO";
						ThumInfo.text ="Running Time4:50";
						hideImg (0);
				} else if (idx == 2) {
						CenterBtnChange(idx-1);
						ThumInfoIdx[1]=true;
						ThumSubject.text ="One More Step";
						ThumInfo.text ="Running Time3:27";
						hideImg (1);
				} else if (idx == 3) {
						CenterBtnChange(idx-1);
						ThumInfoIdx[2]=true;
						ThumSubject.text ="Small World";
						ThumInfo.text ="Running Time4:46";
						hideImg (2);
				} else if (idx == 4) {
						CenterBtnChange(idx-1);
						ThumInfoIdx[3]=true;
						ThumSubject.text ="WALTZ";
						ThumInfo.text ="Running Time4:50";
						hideImg (3);
				}
		if (idx == 5)
						ThumInfoIdx [0] = false;
		else if (idx == 6)
						ThumInfoIdx [1] = false;
		else if (idx == 7)
						ThumInfoIdx [2] = false;
		else if (idx == 8)
						ThumInfoIdx [3] = false;
		
		// With no flags set, hideImg(4) matches no slot, so every icon is hidden along with the
		// text.
		if (!ThumInfoIdx[0] && !ThumInfoIdx[1] && !ThumInfoIdx[2] && !ThumInfoIdx[3]) {
						hideImg (4);
						ThumInfo.alpha=0;
						ThumSubject.alpha=0;
				}
	}
	/// <summary>
	/// Hides the icons of every other slot. For the chosen slot it shows the stop icon while that
	/// slot is downloading; otherwise it shows the download icon only if the file is incomplete and
	/// no download is running.
	/// </summary>
	void hideImg(int idx){
		for (int i=0; i<4; i++) {
						if (i == idx) {
								if(DownloadingCheck[i])
									ImgDownloadStop[i].SetActive(true);
								else{
										if(!fileCheck(targetPath[i],i))
											if(PlayerPrefs.GetInt ("Downloading")==0) ImgDownload [i].SetActive (true);
								}
				
						} else {
								print("false" +i);
								ImgDownload[i].SetActive(false);
								ImgDownloadStop[i].SetActive(false);
						}
				}
	}
}
