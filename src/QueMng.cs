/*
 * Runs one round, in which the object Faults[No] fades while TimeBar stretches. A tap on this
 * object counts as a miss, and a tap on a WrongMng object counts as a correct answer through
 * CorrectCtr. GmMng.ClickFlag gates input for all of them: ChangeCtr clears it once the tweens are
 * running, and each handled tap sets it again. Each tap writes its world position into the static
 * newVector, which WrongMng also writes, so the miss or correct mark appears where the player
 * tapped. Outcomes are reported to the GameScene object through SendMessage.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class QueMng : MonoBehaviour {

	public GameObject[] Faults;
	public GameObject MissObj;
	GameObject missObj;
	public GameObject CrctObj;
	GameObject crctObj;
	public static GameObject GameScene;
	public static GameObject ReplayBtn;
	public static GameObject RecoveryBtn;
	public static GameObject TimeBar;

	public static int No;

	public static bool ReplayFlag;

	Vector3 TapPoint;
	Collider2D Collider2d;

	/// <summary>
	/// Duration in seconds of both the fade and the TimeBar stretch, so both finish at the same
	/// moment.
	/// </summary>
	float cTime = 12.0f;

	public static Vector3 screenPoint;
	public static Vector3 newVector;

	void Awake() {
		ReplayFlag = false;
	}

	IEnumerator ChangeCtr(bool Replay) {

		Faults[No].SetActive(true);

		int alpha = 1;
		// On a replay the fade target is alpha 0 instead of alpha 1, so the tween runs the other
		// way.
		if(Replay) alpha = 0;

		yield return new WaitForSeconds(1.0f);

		iTween.FadeTo(Faults[No], iTween.Hash("alpha", alpha, "time", cTime,
		                                           "easeType","linear"));

		// Only this tween has an oncomplete, so ChangeComp fires once, when the time runs out.
		iTween.ScaleTo(TimeBar, iTween.Hash("x", 436, "time", cTime,
		                                         "oncomplete","ChangeComp",
		                                         "oncompletetarget",gameObject,
		                                         "easeType","linear"));
		// Input reopens 0.1 s after both tweens have started.
		yield return new WaitForSeconds(0.1f);

		GmMng.ClickFlag = false;
	}

	void ChangeComp() {
		// With ReplayCnt at zero the recovery button is enabled, otherwise the replay button. The
		// chosen button also gets full opacity.
		if(GmMng.ReplayCnt == 0) {
			RecoveryBtn.collider2D.enabled = true;
			RecoveryBtn.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else {
			ReplayBtn.collider2D.enabled = true;
			ReplayBtn.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// The fade and the bar are always paused and resumed together, so they stay in step.
	/// </summary>
	void TweenPauseCtr() {
		iTween.Pause(Faults[No]);
		iTween.Pause(TimeBar);
	}

	void TweenResumeCtr() {
		iTween.Resume(Faults[No]);
		iTween.Resume(TimeBar);
	}

	void TweenStop() {
		Destroy(Faults[No].GetComponent<iTween>());
		Destroy(TimeBar.GetComponent<iTween>());
	}

	void OnMouseUp() {

		// The hit must carry this object's name, so a release over any other collider is not
		// counted as a miss.
		TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2d = Physics2D.OverlapPoint(TapPoint);

		// The z of this object's screen position keeps newVector on the same depth as the object.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		newVector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if (!GmMng.ClickFlag && Collider2d != null && Collider2d.name == name) {
			GmMng.ClickFlag = true;

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.ng.Play();
			}

			MissObjCtr();

			// On the third miss a continue is offered only if none has been used, an ad is ready,
			// the score is above 0 and the best score is 1 or 2 higher. For example, best 10 and
			// score 8 offers a continue, while a score of 10 leads to game over.
			if (GmMng.MissCnt == 3) {
				if(!GmMng.ContinueFlag && Advertisement.isReady() && GmMng.GameScore > 0 && PlayerPrefs.GetInt("recBestScr") - GmMng.GameScore < 3 && PlayerPrefs.GetInt("recBestScr") - GmMng.GameScore > 0) {
					GameScene.SendMessage("ContinueCtr");
				}
				else {
					StartCoroutine("GameOverCtr");
				}
			}
			else {
				// With fewer than three misses, the scene object handles the miss.
				GameScene.SendMessage("MissCtr");
			}
		}
	}

	void MissObjCtr() {

		// A new mark is created for each miss and parented to GameScene at the tap position.
		missObj = (GameObject)Instantiate(MissObj);

		Vector3 misspos = missObj.transform.position;
		
		misspos.x = newVector.x;
		misspos.y = newVector.y;

		missObj.transform.position = misspos;

		missObj.transform.parent = GameScene.transform;

		// The mark fades over one second and then MissObjDel destroys that same mark, so a quick
		// second miss does not take the earlier one's place.
		iTween.FadeTo(missObj, iTween.Hash("alpha",0, "time",1.0f,
		                                             "oncomplete","MissObjDel",
		                                             "oncompletetarget",gameObject,
		                                             "oncompleteparams",missObj,
		                                             "easeType","linear"));
	}

	void MissObjDel(GameObject obj) {
		Destroy(obj);
	}

	IEnumerator CorrectCtr() {

		// Stopping both tweens prevents ChangeComp from firing after the answer. The fault then
		// snaps to full alpha.
		iTween.Stop(Faults[No]);
		iTween.Stop(TimeBar);

		iTween.FadeTo(Faults[No], iTween.Hash("alpha",1, "time",0, "easeType","linear"));

		crctObj = (GameObject)Instantiate(CrctObj);

		Vector3 crctpos = crctObj.transform.position;
		
		crctpos.x = newVector.x;
		crctpos.y = newVector.y;

		crctObj.transform.position = crctpos;

		crctObj.transform.parent = GameScene.transform;

		iTween.FadeTo(crctObj, iTween.Hash("alpha",0, "time",1.0f, "easeType","linear"));

		// After the mark is shown, the fault blinks off, on and off at 0.7 s steps, and the result
		// is reported after one more second.
		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(false);

		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(true);

		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(false);

		yield return new WaitForSeconds(1.0f);

		if (GmMng.GameMode == "Normal") {
			// A score of MaxQueCnt - 1 at this point sends FullComboCtr instead of CorrectCtr. For
			// example, with 30 questions that is a score of 29.
			if(GmMng.GameScore == DataMng.MaxQueCnt -1) {
				GameScene.SendMessage("FullComboCtr");
			}
			else {
				GameScene.SendMessage("CorrectCtr");
			}
		}
		else if (GmMng.GameMode == "Select") {
			// In Select mode a correct answer ends the play session through GameOverCtr.
			GameScene.SendMessage("GameOverCtr");
		}
	}

	/// <summary>
	/// Same blink sequence as CorrectCtr, but no mark is shown, and the game over is reported at
	/// the end.
	/// </summary>
	IEnumerator GameOverCtr() {

		iTween.Stop(Faults[No]);
		iTween.Stop(TimeBar);

		iTween.FadeTo(Faults[No], iTween.Hash("alpha",1, "time",0, "easeType","linear"));

		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(false);

		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(true);

		yield return new WaitForSeconds(0.7f);

		Faults[No].SetActive(false);

		yield return new WaitForSeconds(1.0f);

		GameScene.SendMessage("GameOverCtr");
	}
}
