/*
 * Shows the banner on Start and hides it when the object is destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner {

	void Start () {
		Show(null, null);
	}

	void OnDestroy () {
		Hide();
	}
}
