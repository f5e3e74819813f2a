/*
 * Shows an interstitial when the scene starts, polls its result on every GUI pass, and hides it on
 * destroy.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial {

	int callback_value;

	void Start () {
		Debug.Log("[ZucksAdStartShowInterstitial] Show Start");
		// シーン開始時にインタスティシャルを表示する
		ShowInterstitial ("ZucksAdStartShowInterstitial", null, null);
	}

	void OnGUI () {
		callback_value = InterstitialCallback ();// インタスティシャルの結果情報を受ける
		// Negative results are ignored, and cases 0, 1 and 2 break without any action.
		if (callback_value >= 0) {//ステータス情報をループタイム時に確認し、ハンドリングします。
			switch(callback_value){
			case 0: {
				break; }
			case 1: {
				break; }
			case 2: {
				break; }
			}
		}

	}

	void OnDestroy () {
		// 破棄時にインタスティシャルを強制破棄する
		HideInterstitial ();
	}
}
