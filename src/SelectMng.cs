/*
 * Runs the stage-select screen. Awake shows the saved star total, sets page 1 and opens input, and
 * Start replays the main BGM if it is off and sound is enabled. PageChange renumbers the eight
 * boards and makes each fade out in turn, and each board then rebuilds itself from its new
 * StageNo. MoveScene creates the next scene. For a stage, it first records the mode and SlctNo and
 * fades the BGM. It then fades this scene out, and DisableCompCtr finishes the move.
 */
using UnityEngine;
using System.Collections;

public class SelectMng : MonoBehaviour {

	public GameObject StartScene;
	public GameObject GameScene;

	int ClctCnt;

	public SpriteRenderer[] Digs;
	public Sprite[] Nums;
	public GameObject[] Boards;

	public static int PageNo;

	public static bool ClickFlag;

	void Awake() {
		ClickFlag = false;

		ClctCnt = PlayerPrefs.GetInt("recStarCnt");
		
		PageNo = 1;
		
		DigCtr.DispNomlNumber(ClctCnt, 3, Digs, null, Nums);
	}

	void Start() {
		if(!SoundMng.MainBgmFlag) {
			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.mainBGM.volume = 1.0f;
				SoundMng.mainBGM.Play();
				SoundMng.MainBgmFlag = true;
			}
		}
	}

	/// <summary>
	/// Pages hold 8 boards; the last page number is MaxStageCnt/8 rounded up, so with 20 stages it is
	/// 3.
	/// </summary>
	IEnumerator PageChange(string type) {
		if(type == "Next") {
			// Next on the last page wraps to page 1 and sets the boards back to stages 0 to 7.
			// Otherwise each board moves forward 8 stages.
			if(PageNo == Mathf.Ceil(DataMng.MaxStageCnt/8.0f)) {
				PageNo = 1;

				for(int i = 0; i < 8; i++) {
					Boards[i].GetComponent<StageBoard>().StageNo = i;
				}
			}
			else {
				PageNo++;

				for(int i = 0; i < 8; i++) {
					Boards[i].GetComponent<StageBoard>().StageNo += 8;
				}
			}
		}
		else if(type == "Prev") {
			if(PageNo == 1) {
				PageNo = (int)Mathf.Ceil(DataMng.MaxStageCnt/8.0f);

				for(int i = 0; i < 8; i++) {
					// This uses integer division. With 20 stages the boards move from 0–7 to
					// 16–23, and 20 to 23 lie past the last stage.
					Boards[i].GetComponent<StageBoard>().StageNo += DataMng.MaxStageCnt / 8 * 8;
				}
			}
			else {
				PageNo--;

				for(int i = 0; i < 8; i++) {
					// Landing on page 1 resets the boards to stages 0 to 7 exactly, instead of
					// subtracting 8.
					if(PageNo == 1) {
						Boards[i].GetComponent<StageBoard>().StageNo = i;
					}
					else {
						Boards[i].GetComponent<StageBoard>().StageNo -= 8;
					}
				}
			}
		}

		for(int i = 0; i < 8; i++) {
			Boards[i].SendMessage("BoardDisable");
			// The 0.2 s stagger makes the boards fade out one after another.
			yield return new WaitForSeconds(0.2f);
		}
	}

	IEnumerator MoveScene(string SceneName) {

		Vector3 sPos = transform.position;
		
		sPos.z = -8.0f;
		
		transform.position = sPos;
		
		yield return new WaitForSeconds(0.2f);
		
		if (SceneName == "StartScene") {
			Instantiate(StartScene);
		}
		else if (SceneName.IndexOf("GameScene") != -1) {
			GmMng.GameMode = "Select";
			// For example, "GameScene3-2" leaves SlctNo as "3-2".
			GmMng.SlctNo = SceneName.Replace("GameScene", string.Empty);
			StartCoroutine("BgmCtr");
			ADGUnitySDK_BN.hideADG();
			// Waiting for the end of the frame lets the mode and SlctNo settle before the game
			// scene is instantiated.
			yield return new WaitForEndOfFrame();
			Instantiate(GameScene);
		}
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha",0, "time",1.5,
											  "oncomplete","DisableCompCtr",
											  "oncompletetarget",gameObject,
											  "oncompleteparams",SceneName,
		                                      "easeType","linear"));
	}

	IEnumerator BgmCtr() {
		
		// Lowers the volume by 0.01 each frame, from 1.0 to 0.01, over about 100 frames.
		for (float volume = 100f; volume > 0; volume--) {
			SoundMng.mainBGM.volume = volume / 100;
			
			yield return null;
		}
	}

	void DisableCompCtr(string SceneName) {
		// The main BGM is stopped only when a stage was chosen.
		if(SceneName.IndexOf("GameScene") != -1) {			
			SoundMng.mainBGM.Stop();
			SoundMng.MainBgmFlag = false;
		}

		Destroy(gameObject);
	}
}
