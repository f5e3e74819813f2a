// Plain stand-in for the Zucks ad network plugin: nothing is shown; each call is logged, and the
// interstitial never has a result to report (InterstitialCallback answers -1, none yet).
using UnityEngine;

public static class ZucksAdNetworkPlugin
{
    public static void SetMediaId(string mediaId) { Debug.Log("Zucks media id: " + mediaId); }
}

public class ZucksAdNetworkBanner : MonoBehaviour
{
    public void Show(object position, object size) { Debug.Log("Zucks banner show"); }
    public void ShowRelative(object horizontal, object vertical, object size) { Debug.Log("Zucks banner show relative"); }
    public void Hide() { Debug.Log("Zucks banner hide"); }
}

public class ZucksAdNetworkInterstitial : MonoBehaviour
{
    public string MediaId;

    public void ShowInterstitial(string objectName, object onShow, object onClose) { Debug.Log("Zucks interstitial show: " + MediaId); }
    public int InterstitialCallback() { return -1; }
    public void HideInterstitial() { Debug.Log("Zucks interstitial hide"); }
}
