/*
 * Handles the stage-select buttons with the same press and release check as the other menus, gated
 * by SelectMng.ClickFlag. By name, the buttons go back to the start scene, open a star's stage, or
 * turn the page.
 */
using UnityEngine;

public class SelectMenu : MonoBehaviour {

	public GameObject SelectScene;

	Vector3 TapPoint;
	Collider2D Collider2d;

	void OnMouseDown() {
		if(!SelectMng.ClickFlag) {
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
		}
	}

	void OnMouseUp() {
		TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2d = Physics2D.OverlapPoint(TapPoint);
		
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		if (!SelectMng.ClickFlag && Collider2d != null && Collider2d.name == name) {

			// Locked for every valid tap; PageChange clears it again when Stage5, Stage7 or the last
			// stage's board redisplays.
			SelectMng.ClickFlag = true;

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.click.Play();
			}

			if (name == "BackBtn") {
				SelectScene.SendMessage("MoveScene", "StartScene");
			}

			// A star's suffix is joined to its board's StageNo. For example, board 3 and "Star2"
			// give "3-2", so the message is "GameScene3-2", which SelectMng.MoveScene splits
			// apart.
			if(name.IndexOf("Star") != -1) {
				
				string SlctNo = transform.parent.GetComponent<StageBoard>().StageNo.ToString() + "-" + name.Replace("Star", string.Empty);
				
				SelectScene.SendMessage("MoveScene", "GameScene" + SlctNo);
			}

			if (name == "PrevBtn") {
				SelectScene.SendMessage("PageChange", "Prev");
			}
			if(name == "NextBtn") {
				SelectScene.SendMessage("PageChange", "Next");
			}

		}
	}
}
