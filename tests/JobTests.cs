// One short test for each job the game offers, through the host's scenes and commands.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so every test gets its own temp data folder, deleted
/// in Dispose, while Launch resets the shared statics; a second Launch in one test reuses that
/// folder, so prefs written by the first launch are read by the second.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartUpWritesDefaultsSetsUpAdsAndOpensTheTitle()
    {
        Launch("--platform", "Android");
        // Start is tapped at 3 s, and the assertions after it show that this tap opens no game
        // scene and leaves ClickFlag false.
        Do("wait 3, tap Start, wait 2");
        Assert.Null(Obj("GameScene(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("setSoundFlag"));
        var uuid = PlayerPrefs.GetString("setUUIDmock");
        Assert.Matches("^[a-z]{5}[0-9]{8}$", uuid);
        Assert.Equal(0, PlayerPrefs.GetInt("recBestScr") + PlayerPrefs.GetInt("recStarCnt"));
        // Every one of the 30 star entries holds "01234" on first launch; later tests mark an
        // answered question by putting 'x' in place of its digit.
        Assert.All(Enumerable.Range(0, 30), i => Assert.Equal("01234", PlayerPrefs.GetString("recStarDB" + i)));
        foreach (var line in new[] { "GA appview どこチェン_And | StartUp [どこチェン_And 1.0.0]", "AID start: AID_ANDROID_APP_ID",
            "ADG banner init SP CENTER BOTTOM: ADG_ANDROID_BANNER_ID", "ADG interstitial load: ADG_ANDROID_INTERSTITIAL_ID",
            "ADGReceiveAd: interstitial", "Unity Ads initialise: UNITY_ADS_ANDROID_GAME_ID" })
            Assert.Contains(line, Log);
        Assert.Equal("ZUCKS_ANDROID_MEDIA_ID", CmnMng.zucksAdInter.GetComponent<ZucksAdStartShowInterstitial>().MediaId);
        Assert.True(SoundMng.mainBGM.isPlaying);
        // On Android the title screenshot lands under files/ in the data folder, so the Share test
        // below finds it there.
        Assert.True(File.Exists(Path.Combine(Data, "files/screenshotS.png")));
        Assert.Equal(1, Alpha("Start"));
        Assert.Equal("num0", Sprite("BestDig0"));
        Assert.False(StartMng.ClickFlag);

        // Only the data folder survives from the first launch, so the UUID check below shows that
        // a stored UUID is read back and not made again.
        Launch("--device", "iPad", "--screen", "2048x1536");
        Do("wait 1");
        Assert.Equal(uuid, PlayerPrefs.GetString("setUUIDmock"));
        Assert.Equal(3.84f, Obj("TopBar").transform.position.y);
        // The third argument is the number of decimal places the comparison rounds to.
        Assert.Equal(3.2f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void VolumeFlipsTheSoundFlagIconAndMusic()
    {
        Launch();
        // The title's buttons are tapped after 5 s, the same wait that Play uses before Start.
        Do("wait 5, tap Volume");
        Assert.Equal(1, PlayerPrefs.GetInt("setSoundFlag"));
        Assert.False(Obj("SoundOn").GetComponent<SpriteRenderer>().enabled);
        Assert.False(SoundMng.mainBGM.isPlaying);
        Do("tap Volume");
        Assert.Equal(0, PlayerPrefs.GetInt("setSoundFlag"));
        Assert.True(Obj("SoundOn").GetComponent<SpriteRenderer>().enabled);
        Assert.True(SoundMng.mainBGM.isPlaying);
    }

    [Fact]
    public void ShareFromTheTitleSendsTheBestScoreAndTheTitleScreenshot()
    {
        Prefs("i recBestScr 7");
        Launch("--platform", "Android");
        Do("wait 5, tap Share");
        Assert.Contains("ベストスコア：7", Log);
        Assert.Contains("image " + Path.Combine(Data, "files/screenshotS.png") + " (exists)", Log);
        Launch();
        Do("wait 5, tap Share");
        // Without --platform the screenshot's folder does not exist, so CaptureScreenshot logs "no
        // folder for <path>" and returns; the regex takes that path from the log, and the share
        // has to report it as missing.
        Assert.Contains("image " + Regex.Match(Log, "no folder for (.*)").Groups[1].Value + " (missing)", Log);
    }

    [Fact]
    public void MoreAppsOpensThePlatformsAddress()
    {
        Launch("--platform", "IPhonePlayer");
        Do("wait 5, tap TelleVio");
        Assert.Contains("OpenURL: https://apps.example/artist/developer", Log);
    }

    [Fact]
    public void OfferWallShowsOnAndroidAndIsHiddenOnIPhone()
    {
        Launch("--platform", "Android");
        Do("wait 5, tap Wall");
        Assert.Contains("Offer wall show: iOSAppkey=, onStatusArea=True, orientation=UIInterfaceOrientationLandscapeRight, isClose=True, AndroidAppKey=YOUR_ANDROID_APP_KEY", Log);
        Launch("--platform", "IPhonePlayer");
        Do("wait 5");
        Assert.Null(Obj("Wall"));
    }

    [Fact]
    public void RankingPresentsTheRankingView()
    {
        Launch();
        Do("wait 5, tap Ranking");
        Assert.Contains("Lobi ranking view", Log);
    }

    [Fact]
    public void StartFadesTheTitleOutAndRunsAQuestionsChange()
    {
        Launch();
        Do("wait 5, tap Start, wait 2");
        Assert.Contains("ADG banner hide", Log);
        Assert.Null(Obj("StartScene"));
        Do("wait 4");
        // One throws unless exactly one live QueMng exists, so this also checks that a single
        // question is on screen.
        var question = One<QueMng>();
        Assert.Equal(1, question.GetComponent<SpriteRenderer>().color.a);
        Assert.True(Obj("NewText").GetComponent<SpriteRenderer>().enabled);
        // Six seconds after Start the change is only starting, with Fault's alpha between 0.01 and
        // 0.2; twelve seconds later it has reached 1, the time bar is at 436 and replays open up.
        Assert.InRange(Alpha("Fault"), 0.01f, 0.2f);
        Assert.False(Obj("ReplayBtn").GetComponent<Collider2D>().enabled);
        Do("wait 12");
        Assert.Equal(1, Alpha("Fault"));
        Assert.Equal(436, Obj("TimeBar").transform.localScale.x);
        Assert.True(Obj("ReplayBtn").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TappingTheChangeScoresAndStarsTheQuestion()
    {
        Launch();
        Do(Play + ", tap Fault");
        // QueNo entries read "stage-question"; for example "3-2" gives { 3, 2 }.
        var question = One<GmMng>().QueNo[0].Split('-').Select(int.Parse).ToArray();
        Assert.True(SoundMng.ok.isPlaying);
        Assert.NotNull(Obj("CrctMark(Clone)"));
        Do("wait 1");
        // Fault is missing one second after the tap and back by 1.7 s, and the score digit only
        // changes after that.
        Assert.Null(Obj("Fault"));
        Do("wait 0.7");
        Assert.NotNull(Obj("Fault"));
        Do("wait 2");
        Assert.Equal("num1", Sprite("ScrDig0"));
        // The answered question's digit in its stage's star string becomes 'x'; for question { 3,
        // 2 }, "01234" becomes "01x34".
        Assert.Equal("01234".Replace(question[1].ToString(), "x"), GmMng.StarDB[question[0]]);
        Assert.Equal(1, GmMng.StarCnt);
        Do("wait 7");
        Assert.Equal(1, GmMng.GameScore);
        Assert.NotNull(Obj("Fault"));
    }

    [Fact]
    public void AMissMarksAndTheFourthEndsTheGame()
    {
        Launch();
        // Miss taps a bare screen point, which counts as a wrong answer.
        Do(Play + ", " + Miss);
        Assert.True(SoundMng.ng.isPlaying);
        Assert.Equal("miss_on", Sprite("Miss0"));
        Assert.NotNull(Obj("MissMark(Clone)"));
        Do("wait 1.1");
        Assert.Null(Obj("MissMark(Clone)"));
        Do(Miss + ", " + Miss);
        Assert.Equal("miss_on", Sprite("Miss2"));
        Assert.Null(Obj("ResultScene(Clone)"));
        // After the fourth miss the result scene is still absent at 2 s and has appeared by 3.5 s.
        Do(Miss + ", wait 2");
        Assert.Null(Obj("ResultScene(Clone)"));
        Do("wait 1.5");
        Assert.NotNull(Obj("ResultScene(Clone)"));
    }

    [Fact]
    public void ReplayRunsTheChangeBackAndGivesWayToRecovery()
    {
        Launch("--platform", "Android");
        // The first ReplayBtn tap comes while its collider is still off, as the change test shows,
        // so only the tap after 12.2 s spends a replay: five become four, and the change then runs
        // back toward full alpha.
        Do(Play + ", tap ReplayBtn, wait 12.2, tap ReplayBtn, wait 1.5");
        Assert.Equal("num4", Sprite("ReplayDig0"));
        Assert.False(Obj("ReplayBtn").GetComponent<Collider2D>().enabled);
        Assert.InRange(Alpha("Fault"), 0.9f, 0.99f);
        // UseAllReplays relaunches on the same data folder with fresh statics and spends all five
        // replays.
        UseAllReplays("Android");
        Assert.Equal(0, Alpha("Fault"));
        Assert.Null(Obj("ReplayBtn"));
        Assert.True(Obj("RecoveryBtn").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void RecoveryPlaysAVideoAndGivesFiveReplays()
    {
        UseAllReplays("Android");
        Do("tap RecoveryBtn");
        Assert.NotNull(Obj("RcvryModal"));
        // Tapping RcvrNo closes the modal without a video; RecoveryBtn has to be tapped again
        // before RcvrYes.
        Do("tap RcvrNo, tap RecoveryBtn, tap RcvrYes");
        Assert.Contains("Unity Ads show: rewardedVideoZone", Log);
        // A tenth of a second lets the finished video be reported before the restored replays are
        // checked.
        Do("wait 0.1");
        Assert.Contains("Finished", Log);
        Assert.Null(Obj("RcvryModal"));
        Assert.Equal(5, GmMng.ReplayCnt);
        Assert.Equal("num5", Sprite("ReplayDig0"));
        Assert.True(Obj("ReplayBtn").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void ContinueTakesBackAMissOnceAGame()
    {
        Prefs("i recBestScr 2");
        Launch("--platform", "Android");
        // Tapping Fault earns a score of 1 before the four misses that bring up the continue
        // offer.
        Do(Play + ", tap Fault, wait 10, " + Miss + ", " + Miss + ", " + Miss + ", " + Miss);
        Assert.NotNull(Obj("ContinueModal"));
        Do("tap CntnYes, wait 0.1");
        Assert.Contains("Finished", Log);
        Assert.Null(Obj("ContinueModal"));
        Assert.Equal("miss_off", Sprite("Miss2"));
        // After the continue, two more misses end the game with no second ContinueModal, so the
        // offer comes once a game.
        Do("wait 1, " + Miss + ", " + Miss + ", wait 4");
        Assert.Null(Obj("ContinueModal"));
        Assert.NotNull(Obj("ResultScene(Clone)"));
    }

    [Fact]
    public void PauseHoldsTheTweensUntilResumeAndLeadsToTheStageSelect()
    {
        Launch();
        Do(Play + ", tap StopBtn");
        Assert.NotNull(Obj("PauseModalN"));
        Assert.Contains("ADG banner show", Log);
        // While paused, Fault's alpha must stay the same for 2 s; after Resume it must rise.
        float alpha = Alpha("Fault");
        Do("wait 2");
        Assert.Equal(alpha, Alpha("Fault"));
        Do("tap Resume, wait 1");
        Assert.Null(Obj("PauseModalN"));
        Assert.True(Alpha("Fault") > alpha);
        Do("tap StopBtn, tap Select, wait 2");
        Assert.NotNull(Obj("SelectScene(Clone)"));
        Assert.Null(Obj("GameScene(Clone)"));
        Assert.Equal(1, SoundMng.mainBGM.volume);
    }

    [Fact]
    public void AnsweringTheLastQuestionEndsTheGameWithAFullCombo()
    {
        Launch();
        // Each question is answered by tapping Fault and waiting 10 s, DataMng.MaxQueCnt times,
        // and the final tap dismisses the overlay.
        Do(Play + string.Concat(Enumerable.Repeat(", tap Fault, wait 10", DataMng.MaxQueCnt)) + ", tap InstObj(Clone)");
        Assert.Equal(DataMng.MaxQueCnt, PlayerPrefs.GetInt("recBestScr"));
        Assert.True(Obj("FullText").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Obj("BestText").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void GameOverShowsTheOverlayThenSavesAndShowsTheResult()
    {
        Launch("--platform", "Android");
        // At 2.5 s after GiveUp the overlay is up over a game scene that still exists; the result
        // comes only once the overlay is tapped.
        Do(Play + ", tap Fault, wait 10, tap StopBtn, tap GiveUp, wait 2.5");
        Assert.Contains("ADG rectangle init RECT CENTER TOP: ADG_ANDROID_RECT_ID", Log);
        Assert.NotNull(Obj("InstObj(Clone)"));
        Assert.NotNull(Obj("GameScene(Clone)"));
        Do("tap InstObj(Clone), wait 2");
        Assert.Null(Obj("GameScene(Clone)"));
        Assert.False(Obj("Text").GetComponent<SpriteRenderer>().enabled);
        Do("wait 1");
        Assert.True(Obj("Text").GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("SendRanking: Success", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("recBestScr"));
        Assert.Equal(1, PlayerPrefs.GetInt("recStarCnt"));
        // Exactly one stage's star string holds an 'x', the one for the single question answered.
        Assert.Single(Enumerable.Range(0, 30), i => PlayerPrefs.GetString("recStarDB" + i).Contains('x'));
        Assert.True(Obj("BestText").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("num1", Sprite("ScrDig0"));
        Do("tap InstObj(Clone)");
        Assert.Null(Obj("InstObj(Clone)"));
        Assert.True(SoundMng.rsltBGM.isPlaying);
        // The rectangle ad must be hidden on the line right before the banner shows again.
        Assert.Contains("ADG rectangle hide: ADG_ANDROID_RECT_ID\nADG banner show: ADG_ANDROID_BANNER_ID\n", Log);
        Assert.True(File.Exists(Path.Combine(Data, "files/screenshotR.png")));
    }

    [Fact]
    public void ResultButtonsShareRetryAndSelect()
    {
        Launch("--platform", "Android");
        Do(Play + ", " + GameOver + ", tap InstObj(Clone), tap Share");
        Assert.Contains("スコア：0", Log);
        Assert.Contains("image " + Path.Combine(Data, "files/screenshotR.png") + " (exists)", Log);
        Do("tap Retry, wait 6");
        Assert.Null(Obj("ResultScene(Clone)"));
        Assert.Equal("Normal", GmMng.GameMode);
        Do(GameOver + ", tap InstObj(Clone), tap Select, wait 2");
        Assert.NotNull(Obj("SelectScene(Clone)"));
        Assert.Null(Obj("ResultScene(Clone)"));
    }

    [Fact]
    public void StageSelectShowsStarredQuestionsAndLocksTheRest()
    {
        // Stage 1's "0x2x4" stars questions 1 and 3, which must be the only tappable stars; stage
        // 0 has no 'x' and shows as locked.
        Prefs("s recStarDB1 0x2x4", "i recStarCnt 2");
        Launch();
        Do("wait 5, tap Select, wait 3");
        Assert.Equal("num2", Sprite("CntDig0"));
        var boards = Engine.Live<StageBoard>();
        // The number shown is StageNo + 1 in ones digits: stage 1 shows 2, stage 8 shows 9, and
        // stage 16 shows 7.
        Assert.Equal("num2", boards[1].Digs[0].sprite.name);
        Assert.Equal("right1", boards[1].Image.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("locked", boards[0].Image.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { false, true, false, true, false }, boards[1].Stars.Select(s => s.GetComponent<Collider2D>().enabled));
        Assert.Equal("star_on", boards[1].Stars[1].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("star_on_2", boards[1].StarsDig[1].sprite.name);
        Assert.Equal("star_off_1", boards[1].StarsDig[0].sprite.name);
    }

    [Fact]
    public void PagingWrapsThroughFourPagesBothWays()
    {
        Prefs("s recStarDB22 x1234");
        Launch();
        Do("wait 5, tap Select, wait 3, tap NextBtn, wait 3");
        var board = One<SelectMng>().Boards[0].GetComponent<StageBoard>();
        // Eight boards make a page, so page 2 starts at stage 8.
        Assert.Equal(8, board.StageNo);
        Assert.Equal("num9", board.Digs[0].sprite.name);
        Do("tap PrevBtn, wait 3, tap PrevBtn, wait 4");
        // Going back from page 1 wraps to page 4, which starts at stage 24; with 30 stages, Stage6
        // there would be stage 30, so it is hidden at alpha 0.
        Assert.Equal(4, SelectMng.PageNo);
        Assert.Equal(24, board.StageNo);
        Assert.Equal(0, Alpha("Stage6"));
        Do("tap PrevBtn, wait 3, tap NextBtn, wait 4");
        // On page 3, Stage6 is stage 22, whose first star is tappable; back on page 4 that star
        // must be off again.
        Assert.False(Obj("Stage6").GetComponent<StageBoard>().Stars[0].GetComponent<Collider2D>().enabled);
        Do("tap NextBtn, wait 3");
        Assert.Equal(1, SelectMng.PageNo);
        Assert.Equal(0, board.StageNo);

        Launch();
        // Launch resets the statics, so the stage count has to be set after it; 20 stages make
        // three pages, page 3 starts at stage 16 (shown as 17), and Next from it wraps to page 1.
        DataMng.MaxStageCnt = 20;
        Do("wait 5, tap Select, wait 3, tap NextBtn, wait 3, tap NextBtn, wait 3");
        Assert.Equal(3, SelectMng.PageNo);
        Assert.Equal("num7", One<SelectMng>().Boards[0].GetComponent<StageBoard>().Digs[0].sprite.name);
        Do("tap NextBtn, wait 3");
        Assert.Equal(1, SelectMng.PageNo);
    }

    [Fact]
    public void OneQuestionFromAStarPlaysItAloneAndSavesNothing()
    {
        Prefs("s recStarDB3 x1234", "i recStarCnt 1");
        Launch();
        // Star0 plays stage 3's starred question 0 on its own in Select mode, without a score.
        Do("wait 5, tap Select, wait 3, tap Star0, wait 6");
        Assert.Equal("Select", GmMng.GameMode);
        Assert.Null(Obj("ScoreObj"));
        Assert.NotNull(Obj("Que3(Clone)"));
        Assert.Equal(0, QueMng.No);
        Do("tap Fault, wait 4");
        Assert.Equal("num4", Sprite("StgLvDig0"));
        Assert.Equal("num1", Sprite("StgNoDig0"));
        Assert.Null(Obj("ScrDigits"));
        Do("wait 5, tap InstObj(Clone)");
        // Playing from a star changes no saved stars or count and sends no ranking.
        Assert.Equal("x1234", PlayerPrefs.GetString("recStarDB3"));
        Assert.Equal(1, PlayerPrefs.GetInt("recStarCnt"));
        Assert.DoesNotContain("Lobi send", Log);
    }

    [Fact]
    public void BackAndTopReturnToTheTitleWithoutTheIntro()
    {
        Launch();
        Do("wait 5, tap Select, wait 3, tap BackBtn, wait 0.3");
        Assert.NotNull(Obj("MainMenu"));
        Assert.False(StartMng.ClickFlag);
        Assert.Contains("Zucks interstitial show", Log);
        Do("wait 2, tap Start, wait 6, tap StopBtn, tap Top, wait 2");
        Assert.NotNull(Obj("StartScene(Clone)"));
        Assert.Null(Obj("GameScene(Clone)"));
        Assert.True(SoundMng.mainBGM.isPlaying);
        // One interstitial comes from BackBtn and one from Top.
        Assert.Equal(2, Log.Split("Zucks interstitial show").Length - 1);
    }

    [Fact]
    public void QuitDeletesTheCachedScreenshotsFinishesTheAdsAndSavesThePrefs()
    {
        Fresh();
        // Main reads its commands from standard input one line at a time, so these lines drive it
        // as a user would.
        Console.SetIn(new StringReader("wait 5\nquit\nwait 1"));
        Program.Main(new[] { "--platform", "IPhonePlayer", "--data", Data });
        // On iPhone the title screenshot is taken under Library/Caches, and it must be gone once
        // the game has quit.
        var shot = Path.Combine(Data, "Library/Caches/screenshotS.png");
        Assert.Contains("CaptureScreenshot: " + shot, Log);
        Assert.False(File.Exists(shot));
        foreach (var line in new[] { "ADG banner finish: ADG_IOS_BANNER_ID", "ADG rectangle finish: ADG_IOS_RECT_ID", "ADG interstitial finish: ADG_IOS_INTERSTITIAL_ID" })
            Assert.Contains(line, Log);
        // The prefs file written on quit uses the "s key value" line form that PlayerPrefs.Load
        // reads back.
        Assert.Contains("s setUUIDmock " + PlayerPrefs.GetString("setUUIDmock"), File.ReadAllText(Path.Combine(Data, "prefs.txt")));
    }

    [Fact]
    public void ZucksBannersShowWithTheirScenesAndHideWhenTheyGo()
    {
        Launch();
        Do("wait 5, tap Select, wait 1");
        // EndsWith checks that the banner call is the last line logged so far.
        Assert.EndsWith("Zucks banner show relative\n", Log);
        Do("wait 2, tap BackBtn, wait 2");
        Assert.EndsWith("Zucks banner hide\n", Log);
        Do("tap Start, wait 1");
        Assert.EndsWith("Zucks banner show\n", Log);
        Do("wait 5, tap StopBtn, tap Top, wait 2");
        // Leaving through Top shows the interstitial and then hides the banner, as the last two
        // lines logged.
        Assert.EndsWith("Zucks interstitial show: \nZucks banner hide\n", Log);
    }
}
