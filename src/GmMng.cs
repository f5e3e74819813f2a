/*
 * Runs one play session of questions. Awake resets the shared statics; in Normal mode it shuffles
 * the question list and loads star records, and in Select mode it starts at the chosen question.
 * Start waits a second, then QuestionSetCtr builds the current question from its "stage-number"
 * entry, hands references to QueMng through static fields, and fades it in. Game events arrive by
 * name through SendMessage, some of them from GmMenu: a correct answer advances GameScore and
 * loads the next question, while misses, replays, rewarded-video recovery and continue each adjust
 * the counters and buttons. The session ends either through GameOverCtr, which leads to the result
 * scene, or through MoveScene, which fades this object out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class GmMng : MonoBehaviour
{
    public GameObject StartScene;
    public GameObject SelectScene;
    public GameObject ResultScene;
    public GameObject InstObj;

    /// <summary>
    /// Serves both as the score and as the index into QueNo of the current question.
    /// </summary>
    public static int GameScore;
    public SpriteRenderer[] Digs;
    public Sprite[] Nums;

    /// <summary>
    /// Index of the next miss icon in MissObj, so it must stay below MissObj.Length.
    /// </summary>
    public static int MissCnt;
    public SpriteRenderer[] MissObj;
    public Sprite[] MissSprite;
    public GameObject TimeBar;

    public SpriteRenderer NewText;
    public static int StarCnt;
    /// <summary>
    /// Each entry has the form "stage-number". Example: "3-2" means prefab Ques[3] with QueMng.No =
    /// 2.
    /// </summary>
    public string[] QueNo;

    public GameObject[] Ques;
    private GameObject QueObj;
    private int QueCnt;

    /// <summary>
    /// Only "Normal" and "Select" are handled; any other value skips every mode branch.
    /// </summary>
    public static string GameMode;

    public GameObject ScoreObj;
    public GameObject MissesObj;

    /// <summary>
    /// Set in Awake to the Normal or Select variant and then shown by PauseCtr.
    /// </summary>
    GameObject PauseModal;
    public GameObject PauseModalN;
    public GameObject PauseModalS;

    public GameObject ReplayBtn;
    /// <summary>
    /// Replays left in Normal mode; this starts at 5 and is restored to 5 by a watched recovery
    /// video.
    /// </summary>
    public static int ReplayCnt;
    public SpriteRenderer[] ReplayDig;
    public Sprite[] ReplayNums;

    public GameObject RecoveryBtn;
    public GameObject RcvryModal;
    public GameObject ContinueModal;

    /// <summary>
    /// While ClickFlag is true, GmMenu ignores taps.
    /// </summary>
    public static bool ClickFlag, StartFlag, ContinueFlag;
    /// <summary>
    /// Holds one string per stage with the digits of questions that have not yet earned a star; it
    /// is sized from DataMng.MaxStageCnt when the class loads.
    /// </summary>
    public static string[] StarDB = new string[DataMng.MaxStageCnt];
    /// <summary>
    /// The QueNo entry chosen for Select mode.
    /// </summary>
    public static string SlctNo;

    void Awake()
    {
        // Taps stay blocked from scene start until a handler clears the flag.
        ClickFlag = true;
        StartFlag = false;
        ContinueFlag = false;
        GameScore = 0;
        MissCnt = 0;
        ReplayCnt = 5;

        if (GameMode == "Normal")
        {
            // Shuffles QueNo in place by picking from the remaining slots, this one included, so no
            // question repeats or goes missing and any order can come.
            for (int i = 0; i < QueNo.Length - 1; i++)
            {
                int _random = UnityEngine.Random.Range(i, QueNo.Length);
                string _temp = QueNo[_random];
                QueNo[_random] = QueNo[i];
                QueNo[i] = _temp;
            }

            // StarDB and StarCnt are loaded only in Normal mode, because only Normal mode awards
            // stars.
            for(int i = 0; i < DataMng.MaxStageCnt; i++)
            {
                StarDB[i] = PlayerPrefs.GetString("recStarDB" + i);
            }
            StarCnt = PlayerPrefs.GetInt("recStarCnt");

            // Draws score 0 across 3 digits and the replay count 5 in a single digit.
            DigCtr.DispNomlNumber(GameScore, 3, Digs, null, Nums);
            DigCtr.DispNomlNumber(ReplayCnt, 1, ReplayDig, null, ReplayNums);

            PauseModal = PauseModalN;
        }
        else if (GameMode == "Select")
        {
            // SlctNo must be an entry of QueNo; its index becomes the starting question, and the
            // score display is hidden.
            GameScore = System.Array.IndexOf(QueNo, SlctNo);

            ScoreObj.SetActive(false);
            MissesObj.SetActive(false);


            ReplayDig[0].enabled = false;

            PauseModal = PauseModalS;
        }
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);

        StartCoroutine("QuestionSetCtr");
    }

    IEnumerator QuestionSetCtr()
    {
        // Empties the time bar before each question.
        TimeBar.transform.localScale = new Vector3(0f, 1f, 1f);

        if (GameMode == "Normal")
        {
            // Disables one button during the fade-in: the recovery button once replays are used
            // up, otherwise the replay button. Select mode always disables replay.
            if (ReplayCnt == 0)
            {
                RecoveryBtn.collider2D.enabled = false;
                RecoveryBtn.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
            }
            else
            {
                ReplayBtn.collider2D.enabled = false;
                ReplayBtn.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
            }
        }
        else if (GameMode == "Select")
        {
            ReplayBtn.collider2D.enabled = false;
            ReplayBtn.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
        }

        // "-"[0] is the char '-'. Example: "12-4" gives stage 12 and question 4.
        string[] _parts = QueNo[GameScore].Split("-"[0]);

        int _stageNo = int.Parse(_parts[0]);
        int _no = int.Parse(_parts[1]);

        QueObj = (GameObject)Instantiate(Ques[_stageNo]);
        // Parenting makes the question part of this scene, so destroying the scene also destroys
        // the question.
        QueObj.transform.parent = gameObject.transform;

        QueMng.No = _no;
        QueMng.GameScene = gameObject;
        QueMng.ReplayBtn = ReplayBtn;
        QueMng.RecoveryBtn = RecoveryBtn;
        QueMng.TimeBar = TimeBar;

        if (GameMode == "Normal")
        {
            if (ReplayCnt == 0)
            {
                QueMng.RecoveryBtn = RecoveryBtn;
            }
            else
            {
                QueMng.ReplayBtn = ReplayBtn;
            }
        }
        else if (GameMode == "Select")
        {
            QueMng.ReplayBtn = ReplayBtn;
        }

        // The NEW label is shown when the question's digit is still in its stage record, that is,
        // it has not yet earned its star. In Select mode the label is never shown.
        bool _newFlag = false;

        if (GameMode == "Normal")
        {
            if (StarDB[_stageNo].IndexOf(_no.ToString()) != -1)
            {
                _newFlag = true;
            }
        }

        yield return new WaitForSeconds(1f);

        // Fades the question in linearly over 2 seconds, then calls QuestionSetComp with _newFlag
        // as its argument.
        iTween.FadeTo(QueObj, iTween.Hash("alpha", 1, "time", 2, "oncomplete", "QuestionSetComp", "oncompletetarget", gameObject, "oncompleteparams", _newFlag, "easeType", "linear"));
    }

    /// <summary>
    /// Starts the question with the current replay flag. The main BGM is started only if sound is
    /// on and MainBgmFlag shows it is not already playing, so later questions do not restart it.
    /// </summary>
    void QuestionSetComp(bool flag)
    {
        NewText.enabled = flag;
        QueObj.SendMessage("ChangeCtr", QueMng.ReplayFlag);

        if (PlayerPrefs.GetInt("setSoundFlag") == 0 && !SoundMng.MainBgmFlag)
        {
            SoundMng.mainBGM.volume = 0.6f;
            SoundMng.mainBGM.Play();
            SoundMng.MainBgmFlag = true;
        }
    }

    /// <summary>
    /// Each replay flips QueMng.ReplayFlag, so ChangeCtr receives the opposite value from the
    /// previous run.
    /// </summary>
    void ReplayCtr()
    {
        TimeBar.transform.localScale = new Vector3(0f, 1f, 1f);
        ReplayBtn.collider2D.enabled = false;
        ReplayBtn.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);

        if (QueMng.ReplayFlag)
        {
            QueMng.ReplayFlag = false;
        }
        else
        {
            QueMng.ReplayFlag = true;
        }

        if (GameMode == "Normal")
        {
            // Example: with 1 replay left the count drops to 0. If an ad is ready, the replay
            // button is swapped for a greyed recovery button; otherwise a 0 is drawn and the
            // replay button stays. Select mode never uses up replays.
            ReplayCnt--;

            if (ReplayCnt == 0 && UnityEngine.Advertisements.Advertisement.isReady(null))
            {
                ReplayBtn.SetActive(false);
                RecoveryBtn.SetActive(true);
                RecoveryBtn.collider2D.enabled = false;
                RecoveryBtn.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
            }

            else
            {
                DigCtr.DispNomlNumber(ReplayCnt, 1, ReplayDig, null, ReplayNums);
            }
        }

        QueObj.SendMessage("ChangeCtr", QueMng.ReplayFlag);
    }

    void RecoveryCtr()
    {
        RcvryModal.SetActive(true);
    }

    /// <summary>
    /// The result is only logged, and RecoveryVideoComp runs whatever the outcome. Music is muted
    /// while the video plays and restored at 0.6 afterwards.
    /// </summary>
    void RecoveryVideoCtr()
    {
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions
        {
            pause = true,
            resultCallback = result =>
            {
                Debug.Log(result.ToString());
                RecoveryVideoComp();
            }
        });

        SoundMng.mainBGM.volume = 0f;
    }

    /// <summary>
    /// Restores 5 replays, brings the replay button back enabled, and closes the recovery modal and
    /// the banner.
    /// </summary>
    void RecoveryVideoComp()
    {
        ReplayCnt = 5;
        ReplayBtn.SetActive(true);
        RecoveryBtn.SetActive(false);
        RcvryModal.SetActive(false);
        ADGUnitySDK_BN.hideADG();
        SoundMng.mainBGM.volume = 0.6f;
        ReplayBtn.collider2D.enabled = true;
        ReplayBtn.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        DigCtr.DispNomlNumber(ReplayCnt, 1, ReplayDig, null, ReplayNums);
    }

    /// <summary>
    /// The question's tweens are paused and resumed together with the modal.
    /// </summary>
    void PauseCtr()
    {
        PauseModal.SetActive(true);
        QueObj.SendMessage("TweenPauseCtr");
    }

    void ResumeCtr()
    {
        PauseModal.SetActive(false);
        QueObj.SendMessage("TweenResumeCtr");
    }

    /// <summary>
    /// The first correct answer to a question earns its star. Example: with StarDB[3] = "01234" and
    /// question 2, the record becomes "01x34" and StarCnt rises by one; a later correct answer
    /// finds no "2" and awards nothing.
    /// </summary>
    void CorrectCtr()
    {
        string[] _parts = QueNo[GameScore].Split("-"[0]);

        int _stageNo = int.Parse(_parts[0]);
        int _no = int.Parse(_parts[1]);

        if (StarDB[_stageNo].IndexOf(_no.ToString()) != -1)
        {
            StarDB[_stageNo] = StarDB[_stageNo].Replace(_no.ToString(), "x");
            StarCnt++;
        }

        // Advancing GameScore also selects the next QueNo entry for QuestionSetCtr.
        GameScore++;

        DigCtr.DispNomlNumber(GameScore, 3, Digs, null, Nums);


        NewText.enabled = false;
        // The time bar shrinks while the question fades out, both over 2 seconds, and then
        // CorrectComp replaces the question.
        iTween.ScaleTo(TimeBar, iTween.Hash("x", 0, "time", 2, "easeType", "linear"));
        iTween.FadeTo(QueObj, iTween.Hash("alpha", 0, "time", 2, "oncomplete", "CorrectComp", "oncompletetarget", gameObject, "easeType", "linear"));
    }

    void CorrectComp()
    {
        Destroy(QueObj);
        StartCoroutine("QuestionSetCtr");
    }

    /// <summary>
    /// Awards the star and the point exactly as CorrectCtr does, but ends the game instead of
    /// loading another question.
    /// </summary>
    void FullComboCtr()
    {
        string[] _parts = QueNo[GameScore].Split("-"[0]);

        int _stageNo = int.Parse(_parts[0]);
        int _no = int.Parse(_parts[1]);

        if (StarDB[_stageNo].IndexOf(_no.ToString()) != -1)
        {
            StarDB[_stageNo] = StarDB[_stageNo].Replace(_no.ToString(), "x");
            StarCnt++;
        }

        GameScore++;

        DigCtr.DispNomlNumber(GameScore, 3, Digs, null, Nums);

        GameOverCtr();
    }

    void MissCtr()
    {
        if (GameMode == "Normal")
        {
            // Greys in the next miss icon; misses are not counted in Select mode.
            MissObj[MissCnt].sprite = MissSprite[1];
            MissCnt++;
        }
        // Releasing ClickFlag lets the menu buttons respond again.
        ClickFlag = false;
    }

    void ContinueCtr()
    {
        ClickFlag = false;
        // The question's tweens stay paused until the continue video ends.
        ContinueModal.SetActive(true);
        QueObj.SendMessage("TweenPauseCtr");
        ClickFlag = false;
    }

    void ContinueVideoCtr()
    {
        // ContinueVideoEndCtr runs whatever the video result is; the result is only logged.
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions
        {
            pause = true,
            resultCallback = result =>
            {
                Debug.Log(result.ToString());
                StartCoroutine("ContinueVideoEndCtr");
            }
        });

        SoundMng.mainBGM.volume = 0f;
    }

    IEnumerator ContinueVideoEndCtr()
    {
        // Takes back the last miss: MissCnt is decremented first, so the icon restored is the one
        // that was marked last. This requires at least one miss.
        MissCnt--;
        MissObj[MissCnt].sprite = MissSprite[0];

        ContinueFlag = true;
        ContinueModal.SetActive(false);
        ADGUnitySDK_BN.hideADG();
        SoundMng.mainBGM.volume = 0.6f;

        // Waits briefly after the modal closes before the question resumes.
        yield return new WaitForSeconds(0.8f);

        QueObj.SendMessage("TweenResumeCtr");
    }

    /// <summary>
    /// Fades out the BGM, creates the result scene, and fades the question out over 2 seconds
    /// before GameOverComp runs.
    /// </summary>
    void GameOverCtr()
    {
        StartFlag = false;

        Vector3 pos = gameObject.transform.position;
        pos.z = -5f;
        gameObject.transform.position = pos;

        StartCoroutine("BgmCtr");
        Instantiate(ResultScene);
        iTween.FadeTo(QueObj, iTween.Hash("alpha", 0, "time", 2, "oncomplete", "GameOverComp", "oncompletetarget", gameObject, "easeType", "linear"));
    }

    /// <summary>
    /// Passes this scene to InstMng through a static field, then sends DisableGameScene to the new
    /// object at the end of the frame.
    /// </summary>
    IEnumerator GameOverComp()
    {
        GameObject inst = (GameObject)Instantiate(InstObj);
        InstMng.GameScene = gameObject;

        yield return new WaitForEndOfFrame();

        inst.SendMessage("DisableGameScene");
    }

    /// <summary>
    /// Reached by name from GmMenu with "StartScene" or "SelectScene"; any other name instantiates
    /// nothing, but the fade-out still runs. This object fades over 1.5 seconds and then
    /// DisableCompCtr destroys it.
    /// </summary>
    IEnumerator MoveScene(string SceneName)
    {
        Vector3 pos = gameObject.transform.position;
        pos.z = -8f;
        gameObject.transform.position = pos;

        yield return new WaitForSeconds(0.2f);

        if (SceneName == "StartScene")
        {
            Instantiate(StartScene);
        }
        else if (SceneName == "SelectScene")
        {
            Instantiate(SelectScene);
        }

        StartCoroutine("BgmCtr");
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1.5, "oncomplete", "DisableCompCtr", "oncompletetarget", gameObject, "easeType", "linear"));
    }

    /// <summary>
    /// Lowers the volume by 0.01 each frame. Example: starting from 0.6, it reaches silence after
    /// 60 frames and ends at exactly 0.
    /// </summary>
    IEnumerator BgmCtr()
    {
        int vol = (int)(SoundMng.mainBGM.volume * 100);

        while (vol > 0)
        {
            SoundMng.mainBGM.volume = vol / 100f;

            yield return null;

            vol--;
        }

        SoundMng.mainBGM.volume = 0f;
    }

    /// <summary>
    /// Called when the fade-out finishes. The volume fade is stopped, the music restarts at full
    /// volume for the next scene, and then this scene is destroyed.
    /// </summary>
    void DisableCompCtr()
    {
        StopCoroutine("BgmCtr");
        SoundMng.mainBGM.Stop();
        SoundMng.MainBgmFlag = false;

        #region BGM
        // With sound off, the music stays stopped and MainBgmFlag stays false.
        if (PlayerPrefs.GetInt("setSoundFlag") == 0)
        {
            SoundMng.mainBGM.volume = 1;
            SoundMng.mainBGM.Play();
            SoundMng.MainBgmFlag = true;
        }
        #endregion

        Destroy(gameObject);
    }
}
