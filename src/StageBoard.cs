/*
 * Shows one stage board on the select page: its number, a picture and five stars. Awake takes
 * StageNo from the object name, for example "Stage3" gives 3, and builds the display. When
 * SelectMng.PageChange changes StageNo and sends BoardDisable, the board fades out.
 * BoardDisableComp then waits 0.2 s and calls BoardEnable to rebuild the board and fade it in.
 * Star state comes from the saved string "recStarDB" plus StageNo.
 */
using UnityEngine;
using System.Collections;

public class StageBoard : MonoBehaviour {

	public int StageNo;

	public SpriteRenderer[] Digs;
	public Sprite[] Nums;

	public GameObject Image;
	public Sprite NotGetImg;

	public GameObject[] Stars;
	public Sprite[] StarSprite;
	
	public SpriteRenderer[] StarsDig;
	public Sprite[] StarOffNum;
	public Sprite[] StarOnNum;

	string StarDB;

	void Awake() {
		StageNo = int.Parse(name.Replace("Stage", string.Empty));

		BoardEnable();
	}

	void BoardEnable() {
		// Stages past the last one are never faded in by BoardEnable; their stars are switched off so
		// an unseen star cannot be tapped.
		if(StageNo > DataMng.MaxStageCnt-1) {
			for(int i = 0; i < 5; i++) {
				Stars[i].collider2D.enabled = false;
			}
		}
		else {
			gameObject.SetActive(true);
			BoardSetting();
		}
	}

	void BoardSetting() {
		// StageNo is zero-based and is shown one-based with two digits.
		DigCtr.DispNomlNumber(StageNo+1, 2, Digs, null, Nums);
		
		StarDB = PlayerPrefs.GetString("recStarDB"+StageNo);
		
		// Any 'x' makes the stage's picture load from Resources "Right/"+StageNo. The first five
		// characters, which must exist here, each turn one star on where they are 'x'. For
		// example, 'x' at positions 0 and 2 enables only stars 0 and 2.
		if(StarDB.IndexOf("x") != -1) {
			Image.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Right/"+StageNo);
			
			for(int i = 0; i < 5; i++) {
				if(StarDB[i].ToString() == "x") {
					Stars[i].collider2D.enabled = true;
					Stars[i].GetComponent<SpriteRenderer>().sprite = StarSprite[1];
					StarsDig[i].sprite = StarOnNum[i];
				}
				else {
					Stars[i].collider2D.enabled = false;
					Stars[i].GetComponent<SpriteRenderer>().sprite = StarSprite[0];
					StarsDig[i].sprite = StarOffNum[i];
				}
			}
		}
		else {
			// With no 'x' the placeholder image is used and every star is off and untappable.
			Image.GetComponent<SpriteRenderer>().sprite = NotGetImg;
			
			for(int i = 0; i < 5; i++) {
				Stars[i].collider2D.enabled = false;
				Stars[i].GetComponent<SpriteRenderer>().sprite = StarSprite[0];
				StarsDig[i].sprite = StarOffNum[i];
			}
		}

		BoardDisp();
	}

	void BoardDisp() {
		// Boards past the last stage are not faded in.
		if(StageNo < DataMng.MaxStageCnt) {
			iTween.FadeTo(gameObject, iTween.Hash("alpha",1, "time",1f,
			                                           "oncomplete","BoardDispComp",
			                                           "oncompletetarget",gameObject,
			                                           "easeType","linear"));

			// Stage5, Stage7 or the last stage's board reopens input, so paging stays locked until one
			// of those boards fades in.
			if(name == "Stage7" || name == "Stage5" || StageNo == DataMng.MaxStageCnt-1) {
				SelectMng.ClickFlag = false;
			}
		}
	}

	void BoardDisable() {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1f,
		                                            "oncomplete","BoardDisableComp",
		                                            "oncompletetarget",gameObject,
		                                            "easeType","linear"));
	}

	IEnumerator BoardDisableComp() {
		yield return new WaitForSeconds(0.2f);

		BoardEnable();
	}
}
