/*
 * Handles the result-screen buttons. Pressing a button darkens it. Releasing it restores the
 * colour and acts only if RsltMng.ClickFlag is clear and the release point still hits a collider
 * with this object's name. The action is then chosen by the object's name: Retry and Select ask
 * ResultScene's MoveScene for a scene, and Share passes a message and the result screenshot path
 * to SocialConnector. TelleVio opens a link, and Ranking opens the ranking view.
 */
using UnityEngine;
using Kayac.Lobi.SDK;

public class RsltMenu : MonoBehaviour {

	public GameObject ResultScene;

	string imagePath;
	string TwitMsg;

	Vector3 TapPoint;
	Collider2D Collider2d;

	void OnMouseDown() {
		if(!RsltMng.ClickFlag) {
			// The darkening shows only while input is open.
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
		}
	}

	void OnMouseUp() {
		TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2d = Physics2D.OverlapPoint(TapPoint);
		
		// The colour is restored before the check, so a release that misses the button does not
		// leave it darkened.
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		if (!RsltMng.ClickFlag && Collider2d != null && Collider2d.name == name) {

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.click.Play();
			}

			// Share, Retry and Select lock ClickFlag; TelleVio and Ranking leave it open because
			// they do not leave the scene.
			if (name == "Share") {
				RsltMng.ClickFlag = true;
				ShareCtr();
			}
			if (name == "TelleVio") {
				// Chooses the link by platform.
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
			if (name == "Retry") {
				RsltMng.ClickFlag = true;
				ResultScene.SendMessage("MoveScene", "GameScene");
			}
			if(name == "Ranking") {
				LobiRankingBridge.PresentRanking();
			}
			if (name == "Select") {
				RsltMng.ClickFlag = true;
				ResultScene.SendMessage("MoveScene", "SelectScene");
			}
		}
	}

	void ShareCtr() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
	       	// These folders differ by platform to match where InstMng.OnDestroy saved
	       	// screenshotR.png.
	       	imagePath = Application.temporaryCachePath + "/screenshotR.png";
		}
		else if(Application.platform == RuntimePlatform.Android) {
			imagePath = Application.persistentDataPath + "/screenshotR.png";
		}
		else {
			imagePath = "/Users/developer/Documents/Unity_Workspace/LuLoDokoChan/LuLoDokoChan_" + DataMng.AppVer + "/screenshotR.png";
		}

		// The score appears in the message only in Normal mode.
		if(GmMng.GameMode == "Normal") {
			TwitMsg = "ルルロロとアハ体験で脳トレチャレンジしたよ！スコア：" + GmMng.GameScore +
						"\n\n◆どこチェン - がんばれ！ルルロロ\nAndroid\nhttps://short.example/android\niOS\nhttps://short.example/ios\n#ルルロロ\n";
		}
		else if(GmMng.GameMode == "Select") {
			TwitMsg = "ルルロロとアハ体験で脳トレしたよ！" +
						"\n\n◆どこチェン - がんばれ！ルルロロ\nAndroid\nhttps://short.example/android\niOS\nhttps://short.example/ios\n#ルルロロ\n";
		}

		SocialConnector.Share(TwitMsg, string.Empty, imagePath);

		// Input reopens as soon as Share returns, since the result scene stays in place.
		RsltMng.ClickFlag = false;
	}
}
