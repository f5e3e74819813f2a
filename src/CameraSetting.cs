/*
 * Each frame, sets the orthographic camera size so the screen's shorter side spans targetHeight /
 * pixelsToUnits world units, which is 6.4 with the defaults.
 */
using UnityEngine;

public class CameraSetting : MonoBehaviour
{
    public static int targetHeight = 640;
    public static int targetHeightPad = 768;
    public static float pixelsToUnits = 100f;
    public static float Ratio = (float)Screen.height / Screen.width;

    void Update()
    {
        float autoScale = Mathf.Min(Screen.width, Screen.height) / (targetHeight / 2f);
        // Example: a 640x1136 portrait screen gives autoScale 640 / 320 = 2, so the size is 1136 /
        // 2 / 100 = 5.68, which is half the visible height.
        camera.orthographicSize = (Screen.height / autoScale) / pixelsToUnits;
    }
}
