/*
 * Handles the start-screen buttons. Pressing a button darkens it. Releasing it acts only if
 * StartMng.ClickFlag is clear and the release point still hits a collider with this object's name.
 * By name, the buttons toggle sound, share the best score with a screenshot, open links, open an
 * Android wall, open the ranking, or move to the game or select scene.
 */
using UnityEngine;
using Kayac.Lobi.SDK;

public class StartMenu : MonoBehaviour {

	public GameObject StartScene;

	string imagePath;
	string TwitMsg;

	Vector3 TapPoint;
	Collider2D Collider2d;

	void OnMouseDown() {
		if(!StartMng.ClickFlag) {
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
		}
	}

	void OnMouseUp() {
		TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2d = Physics2D.OverlapPoint(TapPoint);
		
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		if (!StartMng.ClickFlag && Collider2d != null && Collider2d.name == name) {

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.click.Play();
			}

			// setSoundFlag 0 means sound on, since every Play call checks for 0. This toggles
			// between 0 and 1, and any other value is left unchanged.
			if (name == "Volume") {
				if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
					PlayerPrefs.SetInt("setSoundFlag", 1);
				}
				else if(PlayerPrefs.GetInt("setSoundFlag") == 1) {
					PlayerPrefs.SetInt("setSoundFlag", 0);
				}

				StartScene.SendMessage("SoundCtr");
			}

			if(name == "Share") {
				StartMng.ClickFlag = true;
				ShareCtr();
			}
			if(name == "TelleVio") {
				if(Application.platform == RuntimePlatform.IPhonePlayer) {
					Application.OpenURL("https://apps.example/artist/developer");
				}
				else if(Application.platform == RuntimePlatform.Android) {
					Application.OpenURL("http://ad.developer.example/applist/all.php?Name=LuLoChange");
				}
				else {
					Application.OpenURL("http://ad.developer.example/applist/all.php?Name=LuLoChange");
				}
			}
			// The wall button does something only on Android.
			if(name == "Wall" && Application.platform == RuntimePlatform.Android) {
				APUnityPluginSetting setting = new APUnityPluginSetting();
				setting.setParam(APUnityPluginSetting.iOSAppkey, string.Empty);
				setting.setParam(APUnityPluginSetting.onStatusArea, true);
				setting.setParam(APUnityPluginSetting.orientation, "UIInterfaceOrientationLandscapeRight");
				setting.setParam(APUnityPluginSetting.isClose, true);
				setting.setParam(APUnityPluginSetting.AndroidAppKey, "YOUR_ANDROID_APP_KEY");
				
				APUnityPlugin.show(setting);
			}
			if (name == "Start") {
				// Start and Select lock input until the scene change.
				StartMng.ClickFlag = true;
				StartScene.SendMessage("MoveScene", "GameScene");
			}
			if(name == "Ranking") {
				LobiRankingBridge.PresentRanking();
			}
			if (name == "Select") {
				StartMng.ClickFlag = true;
				StartScene.SendMessage("MoveScene", "SelectScene");
			}
		}
	}

	void ShareCtr() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
	       	// These paths point to screenshotS.png, not the result screen's screenshotR.png.
	       	imagePath = Application.temporaryCachePath + "/screenshotS.png";
		}
		else if(Application.platform == RuntimePlatform.Android) {
			imagePath = Application.persistentDataPath + "/screenshotS.png";
		}
		else {
			imagePath = "/Users/developer/Documents/Unity_Workspace/LuLoDokoChan/LuLoDokoChan_" + DataMng.AppVer + "/screenshotS.png";
		}

		TwitMsg = "ルルロロとアハ体験で脳トレチャレンジ！ベストスコア：" + StartMng.BestScr +
						"\n\n◆どこチェン - がんばれ！ルルロロ\nAndroid\nhttps://short.example/android\niOS\nhttps://short.example/ios\n#ルルロロ\n";
		
		SocialConnector.Share(TwitMsg, string.Empty, imagePath);

		// Input reopens right after Share returns.
		StartMng.ClickFlag = false;
	}
}
