// Plain stand-in for the AID ad SDK: startAID logs the app id and marks the SDK started a frame
// later; showDialog logs that the dialog was asked for.
using System.Collections;
using UnityEngine;

public class AidManager : MonoBehaviour
{
    public string AidID;
    public static bool AIDInitDone;

    IEnumerator startAID()
    {
        Debug.Log("AID start: " + AidID);
        yield return null;
        AIDInitDone = true;
    }
}

public static class Aid
{
    public static void showDialog() { Debug.Log("AID dialog"); }
}
