/*
 * Fades out the game scene, then waits for a tap to dismiss itself, and captures a screenshot when
 * it is destroyed. Awake starts or shows the RC ad. DisableGameScene fades the static GameScene to
 * alpha 0 over two seconds, and iTween then calls DisableCompCtr, which destroys that scene, stops
 * the main BGM and, after a one-second pause, shows Text and accepts taps. A tap hides the RC ad,
 * shows the BN ad, plays the result BGM if sound is on and destroys this object, which triggers
 * the capture in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class InstMng : MonoBehaviour {

	public static GameObject GameScene;

	public SpriteRenderer Text;

	bool ClickFlag;

	void Awake() {
		// Starts true so OnMouseUp ignores taps until DisableCompCtr clears it.
		ClickFlag = true;

		// On the first pass the SDK is initialised, and RectShow is set only if canCallADG reports
		// true. Later passes just show the ad.
		if(!CmnMng.RectShow) {
			ADGUnitySDK_RC.initADG();

			if(ADGUnitySDK_RC.canCallADG()) {
				CmnMng.RectShow = true;
			}
		}
		else if(CmnMng.RectShow) {
			ADGUnitySDK_RC.showADG();
		}
	}

	void DisableGameScene() {
		iTween.FadeTo(GameScene, iTween.Hash("alpha",0, "time",2,
		                                          "oncomplete","DisableCompCtr",
		                                          "oncompletetarget",gameObject,
		                                          "easeType","linear"));
	}

	IEnumerator DisableCompCtr() {

		Destroy(GameScene);

		SoundMng.mainBGM.Stop();
		SoundMng.MainBgmFlag = false;

		yield return new WaitForSeconds(1.0f);

		// The text and the tap are enabled together, so the player only sees the prompt once a tap
		// will be accepted.
		Text.enabled = true;

		ClickFlag = false;
	}

	void OnMouseUp() {
		if(!ClickFlag) {
			ADGUnitySDK_RC.hideADG();
			ADGUnitySDK_BN.showADG();

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.rsltBGM.Play();
			}

			// Destroying this object runs OnDestroy, so the screenshot is taken at the moment the
			// player dismisses it.
			Destroy(gameObject);
		}
	}

	void OnDestroy() {

		// The file name is the same one RsltMenu.ShareCtr later reads for sharing. Only the folder
		// differs by platform.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.CaptureScreenshot("../Library/Caches/screenshotR.png");
		}
		else if(Application.platform == RuntimePlatform.Android) {
			Application.CaptureScreenshot("screenshotR.png");
		}
		else {
			Application.CaptureScreenshot("/Users/developer/Documents/Unity_Workspace/LuLoDokoChan/LuLoDokoChan_" + DataMng.AppVer + "/screenshotR.png");
		}
	}
}
