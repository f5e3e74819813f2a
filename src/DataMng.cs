/*
 * Holds app-wide constants and, on Awake, seeds any missing saved records: best score, star count,
 * and one star record for each of the 30 stages. Only after that does it send AdCtr to the same
 * GameObject.
 */
using UnityEngine;

public class DataMng : MonoBehaviour
{
    public static string AppVer = "1.0.0";

    public static int MaxStageCnt = 30;
    public static int MaxQueCnt = 150;
    public static bool StartUpFlag;

    void Awake()
    {
        if (!PlayerPrefs.HasKey("recBestScr"))
        {
            PlayerPrefs.SetInt("recBestScr", 0);
        }

        if (!PlayerPrefs.HasKey("recStarCnt"))
        {
            PlayerPrefs.SetInt("recStarCnt", 0);
        }

        for (int i = 0; i < MaxStageCnt; i++)
        {
            if (!PlayerPrefs.HasKey("recStarDB" + i))
            {
                // Each digit is a question in the stage that has not yet earned its star; GmMng
                // replaces a digit with "x" the first time that question is answered.
                PlayerPrefs.SetString("recStarDB" + i, "01234");
            }
        }

        StartUpFlag = false;
        gameObject.SendMessage("AdCtr");
    }
}
