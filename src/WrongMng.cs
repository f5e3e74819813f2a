/*
 * Handles a tap on the correct spot. Each release writes its world position into QueMng.newVector,
 * so the correct mark appears there. If input is open and the hit is this object, it locks input,
 * plays the ok sound and sends CorrectCtr to ParentObj.
 */
using UnityEngine;

public class WrongMng : MonoBehaviour {

	public GameObject ParentObj;
	public GameObject GameScene;

	Vector3 TapPoint;
	Collider2D Collider2d;

	void Awake() {
		// Looks up the instantiated game scene by its clone name.
		GameScene = GameObject.Find("GameScene(Clone)");
	}

	void OnMouseUp() {

		TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2d = Physics2D.OverlapPoint(TapPoint);

		QueMng.screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// This is written before the hit check, so every release updates the shared position.
		QueMng.newVector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, QueMng.screenPoint.z));

		if (!GmMng.ClickFlag && Collider2d != null && Collider2d.name == name) {
			GmMng.ClickFlag = true;

			if(PlayerPrefs.GetInt("setSoundFlag") == 0) {
				SoundMng.ok.Play();
			}

			ParentObj.SendMessage("CorrectCtr");
		}
	}
}
