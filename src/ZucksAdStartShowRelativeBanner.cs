/*
 * Calls ShowRelative with null arguments on Start, and Hide on destroy.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner {

	void Start () {
		ShowRelative(null, null, null);
	}

	void OnDestroy () {
		Hide();
	}
}
