// The rules that the jobs rest on: digits, the shuffle, stars, the continue condition, replays
// without a video, the best score, the sound flag, the pressed-button rule and busy screens.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void DigitsBlankLeadingPlacesButKeepInnerZerosAndTheOnesPlace()
    {
        // Ten sprites named num0 to num9, so each digit sprite's index equals the digit it shows.
        var nums = Enumerable.Range(0, 10).Select(i => new Sprite("num" + i)).ToArray();
        string Show(int n, bool zeros = false)
        {
            var r = Enumerable.Range(0, 3).Select(i => new GameObject("d").AddComponent<SpriteRenderer>()).ToArray();
            if (zeros) DigCtr.DispZeroNumber(n, 3, r, null, nums);
            else DigCtr.DispNomlNumber(n, 3, r, null, nums);
            // Renderer 0 holds the ones place, and "_" marks a renderer left without a sprite,
            // such as a blanked leading place.
            return string.Join(" ", r.Select(d => d.sprite?.name ?? "_"));
        }
        Assert.Equal("num5 num0 num1", Show(105));
        // For 10, the ones place shows num0, the tens place shows num1 and the hundreds place is
        // blanked.
        Assert.Equal("num0 num1 _", Show(10));
        // Zero still shows its ones digit, so the display is never entirely empty.
        Assert.Equal("num0 _ _", Show(0));
        // With the zero-fill variant, 7 keeps both of its leading places as num0.
        Assert.Equal("num7 num0 num0", Show(7, true));
    }

    [Fact]
    public void TheShuffleKeepsEveryQuestionOnceAndLeavesThePrefabAlone()
    {
        Launch();
        var prefab = One<StartMng>().GameScene;
        var order = prefab.GetComponent<GmMng>().QueNo.ToArray();
        // Set before Instantiate, so the new copy is set up in Normal mode, which is the mode this
        // test expects to shuffle.
        GmMng.GameMode = "Normal";
        var shuffled = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<GmMng>().QueNo;
        // The prefab keeps its original order, so only the clone was reordered.
        Assert.Equal(order, prefab.GetComponent<GmMng>().QueNo);
        Assert.NotEqual(order, shuffled);
        // Equal sorted sequences mean the clone has the same questions, each as many times as the
        // prefab has it.
        Assert.Equal(order.OrderBy(q => q), shuffled.OrderBy(q => q));
    }

    [Fact]
    public void AStarredQuestionIsNeitherNewNorStarredAgain()
    {
        // Thirty stored star entries, all "xxxxx", with a star count of 150.
        Prefs(Enumerable.Range(0, 30).Select(i => "s recStarDB" + i + " xxxxx").Append("i recStarCnt 150").ToArray());
        Launch();
        Do(Play);
        Assert.False(Obj("NewText").GetComponent<SpriteRenderer>().enabled);
        // One correct answer scores 1 but adds no star, so the count stays at 150 and every entry
        // is unchanged.
        Do("tap Fault, wait 4");
        Assert.Equal(1, GmMng.GameScore);
        Assert.Equal(150, GmMng.StarCnt);
        Assert.All(GmMng.StarDB, s => Assert.Equal("xxxxx", s));
    }

    /// <summary>Whether the miss that finds three lit offers to continue.</summary>
    bool Offered(string platform, int best, int answers = 1)
    {
        Prefs("i recBestScr " + best);
        Launch("--platform", platform);
        // Each answered question is a Fault tap, and the fourth Miss is the one that finds three
        // already lit.
        Do(Play + string.Concat(Enumerable.Repeat(", tap Fault, wait 10", answers)) + ", " + Miss + ", " + Miss + ", " + Miss + ", " + Miss);
        return Obj("ContinueModal") != null;
    }

    [Fact]
    public void ContinueIsOfferedOnlyOneOrTwoBelowTheBestWithAScoreAndAVideo()
    {
        // Best 3 with score 1 is two below the best, so continuing is offered.
        Assert.True(Offered("Android", 3));
        Do("tap CntnNo, wait 5");
        Assert.NotNull(Obj("ResultScene(Clone)"));
        // Best 4 is three below, best 1 equals the score, zero answers gives no score and
        // LinuxPlayer has no video, so none of these offer to continue.
        Assert.False(Offered("Android", 4));
        Assert.False(Offered("Android", 1));
        Assert.False(Offered("Android", 2, 0));
        Assert.False(Offered("LinuxPlayer", 2));
    }

    [Fact]
    public void WithoutAVideoTheUsedUpReplayButtonStaysOff()
    {
        UseAllReplays("LinuxPlayer");
        Assert.Null(Obj("RecoveryBtn"));
        Assert.Equal("num0", Sprite("ReplayDig0"));
        Assert.False(Obj("ReplayBtn").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void AScoreNotAboveTheBestIsNeitherSavedNorSent()
    {
        Prefs("i recBestScr 5");
        Launch();
        // Score stays at or below 5, so the stored best, the BestText mark and the send log line
        // are all unchanged.
        Do(Play + ", " + GameOver + ", tap InstObj(Clone)");
        Assert.Equal(5, PlayerPrefs.GetInt("recBestScr"));
        Assert.False(Obj("BestText").GetComponent<SpriteRenderer>().enabled);
        Assert.DoesNotContain("Lobi send", Log);
    }

    [Fact]
    public void WithTheSoundOffNothingPlays()
    {
        // A flag of 1 means the sound is off, which the hidden SoundOn sprite confirms.
        Prefs("i setSoundFlag 1");
        Launch();
        Do("wait 5");
        Assert.False(Obj("SoundOn").GetComponent<SpriteRenderer>().enabled);
        Do("tap Start, wait 6, " + Miss + ", wait 1, tap Fault, wait 4");
        Assert.Equal(1, GmMng.GameScore);
        Assert.DoesNotContain(new[] { SoundMng.mainBGM, SoundMng.click, SoundMng.ok, SoundMng.ng }, s => s.isPlaying);
    }

    [Fact]
    public void AButtonActsOnlyWhenReleasedOnItAndTintsOnlyWhenTapsCount()
    {
        Launch();
        Do("wait 3");
        var start = Obj("Start").GetComponent<SpriteRenderer>();
        var p = Camera.main.WorldToScreenPoint(start.transform.position);
        // Pressed before the screen accepts taps, so the button gets no tint.
        Engine.Press(p.x, p.y);
        Assert.Equal(1, start.color.r);
        Do("wait 2");
        var pressed = Engine.Press(p.x, p.y);
        Assert.Equal(0.8f, start.color.r);
        Engine.Frame();
        // Released 300 pixels off the button, so the tint is cleared and no game starts.
        Engine.Release(pressed, p.x + 300, p.y);
        Do("wait 1");
        Assert.Equal(1, start.color.r);
        Assert.Null(Obj("GameScene(Clone)"));
    }

    [Fact]
    public void TapsAreIgnoredWhileAScreenIsBusy()
    {
        Launch();
        // The second NextBtn tap lands while the page is still turning, so the page advances only
        // once.
        Do("wait 5, tap Select, wait 3, tap NextBtn, tap NextBtn, wait 3");
        Assert.Equal(2, SelectMng.PageNo);
        Do("tap BackBtn, wait 3, tap Start, wait 3, " + Miss);
        // The Miss comes while the screen is busy, so no miss lamp lights.
        Assert.Equal("miss_off", Sprite("Miss0"));
        Do("wait 3, tap Fault, tap Fault, wait 10");
        Assert.Equal(1, GmMng.GameScore);
        Do("tap StopBtn, tap GiveUp, wait 3, tap InstObj(Clone)");
        // The InstObj tap during the busy give-up is ignored, so the object remains.
        Assert.NotNull(Obj("InstObj(Clone)"));
    }
}
