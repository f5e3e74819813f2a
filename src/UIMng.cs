/*
 * On iPads, moves the four top bars to y = 3.84. DispCtr then uses the camera's scaling formula to
 * compute half the visible world width and height. Example: a 640x1136 screen gives DispS 2, DispW
 * 3.2 and DispH 5.68.
 */
using UnityEngine;

public class UIMng : MonoBehaviour
{
    public GameObject StartTopBar;
    public GameObject DefaultStartTopBar;
    public GameObject GameTopBar;
    public GameObject SelectTopBar;
    public static float DispW, DispH, DispS;

    void Awake()
    {
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            StartTopBar.transform.position = new Vector3(0, 3.84f, -1);
            DefaultStartTopBar.transform.position = new Vector3(0, 3.84f, -1);
            GameTopBar.transform.position = new Vector3(0, 3.84f, -1);
            SelectTopBar.transform.position = new Vector3(0, 3.84f, -1);
        }

        DispCtr();
    }

    void DispCtr()
    {
        DispS = Mathf.Min(Screen.width, Screen.height) / (CameraSetting.targetHeight / 2f);
        DispW = Screen.width / DispS / CameraSetting.pixelsToUnits;
        DispH = Screen.height / DispS / CameraSetting.pixelsToUnits;
    }
}
