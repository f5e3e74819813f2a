/*
 * Builds the result screen from GmMng's state in Awake and later moves to the next scene. In
 * Normal mode it shows the score, stores a new best and sends it to the ranking, shows the best or
 * full-score text, and saves the stage star strings and the star count. In Select mode it shows
 * the played stage and item numbers. RsltMenu reaches MoveScene through SendMessage. MoveScene
 * creates the next scene, fades this one out, and DisableCompCtr then destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Kayac.Lobi.SDK;

public class RsltMng : MonoBehaviour {

	public GameObject GameScene;
	public GameObject SelectScene;

	public GameObject ScrDigits;
	public GameObject StgDigits;

	public SpriteRenderer BestText;
	public SpriteRenderer FullText;

	public SpriteRenderer[] ScrDigs;

	public SpriteRenderer[] StgLvDigs;
	public SpriteRenderer[] StgNoDigs;

	public Sprite[] Nums;

	int Score;
	int Best;

	public static bool ClickFlag;

	void Awake() {
		ClickFlag = false;

		if(GmMng.GameMode == "Normal") {
			ScrDigits.SetActive(true);

			Score = GmMng.GameScore;
			Best = PlayerPrefs.GetInt("recBestScr");
			
			DigCtr.DispNomlNumber(Score, 3, ScrDigs, null, Nums);

			// Only a strictly higher score is stored and sent, so tying the best changes nothing.
			if(Score > Best) {
				PlayerPrefs.SetInt("recBestScr", Score);
				
				LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "Rank:Score", Score);
				
				BestText.enabled = true;
			}
			// A full score replaces the best text with the full text, even when it is also a new
			// best.
			if(Score == DataMng.MaxQueCnt) {
				BestText.enabled = false;
				FullText.enabled = true;
			}

			for(int i = 0; i < DataMng.MaxStageCnt; i++) {
				// Empty entries are skipped, so they do not overwrite the saved progress of a
				// stage.
				if(GmMng.StarDB[i] != string.Empty) {
					PlayerPrefs.SetString("recStarDB"+i, GmMng.StarDB[i]);
				}
			}
			
			// A star count of zero is not written, so the saved count keeps its value.
			if(GmMng.StarCnt != 0) {
				PlayerPrefs.SetInt("recStarCnt", GmMng.StarCnt);
			}

		}
		else if(GmMng.GameMode == "Select") {
			StgDigits.SetActive(true);

			// SlctNo holds two zero-based numbers joined by '-', and each is shown plus one. For
			// example, "3-0" shows 4 and 1.
			string[] SlctNos = GmMng.SlctNo.Split("-"[0]);

			DigCtr.DispNomlNumber(int.Parse(SlctNos[0])+1, 2, StgLvDigs, null, Nums);
			DigCtr.DispNomlNumber(int.Parse(SlctNos[1])+1, 1, StgNoDigs, null, Nums);
		}
	}

	/// <summary>
	/// The ranking's answer to SendRanking; any code but Success means the send failed.
	/// </summary>
	void SendRankingCallback(APIStatusCode result) {
		Debug.Log("SendRanking: " + result);
	}

	IEnumerator MoveScene(string SceneName) {

		Vector3 sPos = transform.position;
		
		sPos.z = -8.0f;
		
		transform.position = sPos;
		
		SoundMng.rsltBGM.Stop();
		
		// After the 0.2 s pause the next scene is created under this one before the fade begins.
		yield return new WaitForSeconds(0.2f);
		
		if (SceneName == "SelectScene") {
			Instantiate(SelectScene);
		}
		else if (SceneName == "GameScene") {
			Instantiate(GameScene);
			ADGUnitySDK_BN.hideADG();
		}

		// The fade takes 1.5 s, and DisableCompCtr then removes this scene.
		iTween.FadeTo(gameObject, iTween.Hash("alpha",0, "time",1.5,
		                                      "oncomplete","DisableCompCtr",
		                                      "oncompletetarget",gameObject,
		                                      "easeType","linear"));
	}

	void DisableCompCtr() {
		Destroy(gameObject);
	}
}
