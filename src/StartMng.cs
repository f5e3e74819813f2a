/*
 * Runs the start screen. Awake shows the saved best score, and on iPhone it also hides WallObj.
 * Start then takes one of two paths depending on DataMng.StartUpFlag. On the first visit it hides
 * both menus, requests an ad through CmnObj, and applies the sound setting. It then fades the
 * menus in, takes a screenshot and sets StartUpFlag. On later visits it applies the sound setting
 * and shows an interstitial. MoveScene creates the chosen scene, fades this object out, and then
 * DisableCompCtr destroys it.
 */
using UnityEngine;
using System.Collections;

public class StartMng : MonoBehaviour {

	public GameObject CmnObj;

	public GameObject GameScene;
	public GameObject SelectScene;
	
	public GameObject MainMenu;
	public GameObject SubMenu;

	public GameObject WallObj;
	public GameObject SoundOn;

	public static int BestScr;
	public SpriteRenderer[] BestDigs;
	
	public Sprite[] BestNums;

	/// <summary>
	/// Set to true in Awake and cleared only when either branch of Start finishes.
	/// </summary>
	public static bool ClickFlag;


	// Use this for initialization
	void Awake () {
		
		ClickFlag = true;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows a best score of 0
		// in the three digits.
		BestScr = PlayerPrefs.GetInt("recBestScr");
		DigCtr.DispNomlNumber(BestScr, 3, BestDigs,null, BestNums);

		if(Application.platform == RuntimePlatform.IPhonePlayer){
			WallObj.SetActive(false);
		}
		
	}
	
	IEnumerator Start () {
		
		if(!DataMng.StartUpFlag){
			
		// A fade with time 0 makes both menus transparent at once, so the later 1.8-second fade
		// starts from alpha 0.
		iTween.FadeTo (MainMenu, iTween.Hash ("alpha", 0, "time", 0, "easeType", "linear"));
		iTween.FadeTo (SubMenu, iTween.Hash ("alpha", 0, "time", 0, "easeType", "linear"));
		yield return new WaitForEndOfFrame ();
		
		MainMenu.SetActive(false);
		SubMenu.SetActive(false);

		yield return new WaitForSeconds (0.5f);
		
		CmnObj.SendMessage("AidAdDisp");

		yield return new WaitForSeconds (1.5f);

		SoundCtr();

		DataMng.StartUpFlag = true;
		MainMenu.SetActive(true);
		SubMenu.SetActive(true);
		
		iTween.FadeTo (MainMenu, iTween.Hash ("alpha", 1, "time", 1.8, "easeType", "linear"));
		iTween.FadeTo (SubMenu, iTween.Hash ("alpha", 1, "time", 1.8, "easeType", "linear"));

		yield return new WaitForSeconds (2.0f);


		// スクリーンショットの取得
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Application.CaptureScreenshot("../Library/Caches/screenshotS.png");
			
		}else if(Application.platform == RuntimePlatform.Android){
			Application.CaptureScreenshot("screenshotS.png");
		}else{
			Application.CaptureScreenshot ("/Users/developer/Documents/Unity_Workspace/LuLoDokoChan/LuLoDokoChan_" + DataMng.AppVer + "/screenshotS.png");
		}
		
		ClickFlag = false;
		
		}else{

			SoundCtr();
			
			CmnMng.ZucksShowInst();

			ClickFlag = false;
	
		}
	}

	void SoundCtr(){

		// A value of 0, which is also the default when the key is unset, turns sound on. A value
		// of 1 turns it off, and any other value leaves everything unchanged. MainBgmFlag stops
		// the music from restarting when it is already playing.
		if(PlayerPrefs.GetInt("setSoundFlag") == 0){
			SoundOn.renderer.enabled = true;
			
			if(!SoundMng.MainBgmFlag){
				SoundMng.mainBGM.volume = 1;
				SoundMng.mainBGM.Play ();
				SoundMng.MainBgmFlag = true;
			}
		}else if(PlayerPrefs.GetInt("setSoundFlag") == 1){
			SoundOn.renderer.enabled = false;
			
			SoundMng.mainBGM.Stop ();
			SoundMng.MainBgmFlag = false;
		}
		
		
		
	}
	
	IEnumerator MoveScene (string SceneName) {

		Vector3 p = gameObject.transform.position;
		p.z = -8;
		gameObject.transform.position = p;

		yield return new WaitForSeconds (0.2f);
		
		if(SceneName == "SelectScene"){
			Instantiate(SelectScene);
		}else if(SceneName == "GameScene"){
			GmMng.GameMode = "Normal";
			Instantiate(GameScene);
			StartCoroutine("BgmCtr");

			ADGUnitySDK_BN.hideADG();

		}
		
		

		// When the 1.5-second fade ends, iTween calls DisableCompCtr on this object and passes it
		// SceneName.
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0, "time", 1.5, "oncomplete", "DisableCompCtr", 
		    "oncompletetarget", gameObject, "oncompleteparams", SceneName, 
		    "easeType", "linear"));

		
	}

	IEnumerator BgmCtr(){
		
		// Volume falls by 0.01 each frame, from 1.00 down to 0.01 after 100 frames. It is never
		// set to 0 here, so playback ends only through DisableCompCtr's Stop.
		int i = 100;
		while(i > 0){
			SoundMng.mainBGM.volume = i / 100.0f;
			yield return null;
			i--;
		}
		
	}
	

	void DisableCompCtr(string  SceneName){
		
		// Only GameScene stops the music, so SelectScene keeps it playing.
		if(SceneName == "GameScene"){
			SoundMng.mainBGM.Stop ();
			SoundMng.MainBgmFlag = false;
		}
				
		Destroy(this.gameObject);
		
	}
	
}
