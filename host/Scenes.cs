// The example host's scenes: builds the objects that the game's Unity scene and prefabs would hold,
// wires their inspector fields, and hands the scene's roots to the engine stand-in. The art is
// blank placeholder sprites that only have names. Landscape layout, 100 pixels a unit at 1136x640.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    static Sprite S(string name)
    {
        return sprites.TryGetValue(name, out var s) ? s : sprites[name] = new Sprite(name);
    }

    static Sprite[] Sprites(string prefix, int first, int count)
    {
        return Enumerable.Range(first, count).Select(i => S(prefix + i)).ToArray();
    }

    /// <summary>
    /// An object at a local position; a sprite name ("" for none yet) adds a SpriteRenderer, a width
    /// a BoxCollider2D.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, float z, string sprite = null, float w = 0, float h = 0, float alpha = 1)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        if (sprite != null)
        {
            var r = go.AddComponent<SpriteRenderer>();
            r.sprite = sprite == "" ? null : S(sprite);
            r.color = new Color(1, 1, 1, alpha);
        }
        if (w > 0) go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static T Button<T>(string name, GameObject parent, float x, float y, float z = -0.1f, float w = 1.2f, float h = 0.6f) where T : Component, new()
    {
        return Obj(name, parent, x, y, z, name.ToLower(), w, h).AddComponent<T>();
    }

    /// <summary>Digit renderers, the ones place first and rightmost.</summary>
    static SpriteRenderer[] Digits(GameObject parent, string name, int count, float x, float y)
    {
        return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, x - i * 0.3f, y, -0.1f, "").GetComponent<SpriteRenderer>()).ToArray();
    }

    static SpriteRenderer Text(string name, GameObject parent, float x, float y, float z)
    {
        var r = Obj(name, parent, x, y, z, name.ToLower()).GetComponent<SpriteRenderer>();
        r.enabled = false;
        return r;
    }

    /// <summary>The scene's roots in load order; the prefabs hang off their inspector fields.</summary>
    public static GameObject[] Build()
    {
        for (int i = 0; i < DataMng.MaxStageCnt; i++) Engine.Resources["Right/" + i] = S("right" + i);

        var camera = Obj("Main Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSetting>();

        var common = Obj("Common", null, 0, 0, 0);
        var cmn = common.AddComponent<CmnMng>();
        common.AddComponent<DataMng>();
        cmn.GoogleAnalyticsManager = Obj("GoogleAnalyticsManager", common, 0, 0, 0);
        cmn.ga = cmn.GoogleAnalyticsManager.AddComponent<CGoogleAnalytics>();
        cmn.aidManager = Obj("AidManager", common, 0, 0, 0).AddComponent<AidManager>();
        cmn.ZucksAdInter = Obj("ZucksAdInter", null, 0, 0, 0);
        cmn.ZucksAdInter.AddComponent<ZucksAdStartShowInterstitial>();

        var sound = Obj("SoundMng", null, 0, 0, 0);
        var sm = sound.AddComponent<SoundMng>();
        var sources = new[] { "MainBGM", "RsltBGM", "Ok", "Ng", "Click" }.Select(n => Obj(n, sound, 0, 0, 0).AddComponent<AudioSource>()).ToArray();
        sm.MainBGM = sources[0];
        sm.RsltBGM = sources[1];
        sm.Ok = sources[2];
        sm.Ng = sources[3];
        sm.Click = sources[4];

        var ui = Obj("UIMng", null, 0, 0, 0).AddComponent<UIMng>();
        var start = BuildStart(out ui.DefaultStartTopBar);
        var title = BuildStart(out ui.StartTopBar);
        var game = BuildGame(out ui.GameTopBar);
        var select = BuildSelect(out ui.SelectTopBar);
        var result = BuildResult();

        foreach (var m in new[] { start, title }.Select(s => s.GetComponent<StartMng>()))
        {
            m.CmnObj = common;
            m.GameScene = game;
            m.SelectScene = select;
        }
        var gm = game.GetComponent<GmMng>();
        gm.StartScene = start;
        gm.SelectScene = select;
        gm.ResultScene = result;
        gm.InstObj = Obj("InstObj", null, 0, 0, -6, "overlay", 12, 7);
        gm.InstObj.AddComponent<InstMng>().Text = Text("Text", gm.InstObj, 0, -2, -0.1f);
        var sel = select.GetComponent<SelectMng>();
        sel.StartScene = start;
        sel.GameScene = game;
        var rm = result.GetComponent<RsltMng>();
        rm.GameScene = game;
        rm.SelectScene = select;

        return new[] { camera, common, sound, ui.gameObject, title };
    }

    static GameObject BuildStart(out GameObject topBar)
    {
        var root = Obj("StartScene", null, 0, 0, 0, "title_bg");
        var m = root.AddComponent<StartMng>();
        topBar = Obj("TopBar", root, 0, 2.9f, -1, "topbar_start");
        m.BestDigs = Digits(root, "BestDig", 3, 0.3f, 1.6f);
        m.BestNums = Sprites("num", 0, 10);
        m.MainMenu = Obj("MainMenu", root, 0, 0, -1);
        m.SubMenu = Obj("SubMenu", root, 0, 0, -1);
        var buttons = new[] { "Start", "Select", "Ranking" }.Select((n, i) => Button<StartMenu>(n, m.MainMenu, 0, 0.4f - i * 0.9f))
            .Concat(new[] { "Volume", "Share", "TelleVio", "Wall" }.Select((n, i) => Button<StartMenu>(n, m.SubMenu, -4.5f + i * 3, -2.6f))).ToArray();
        foreach (var b in buttons) b.StartScene = root;
        m.SoundOn = Obj("SoundOn", buttons[3].gameObject, 0, 0, -0.1f, "sound_on");
        m.WallObj = buttons[6].gameObject;
        return root;
    }

    static GameObject BuildGame(out GameObject topBar)
    {
        var root = Obj("GameScene", null, 0, 0, 0, "game_bg");
        var m = root.AddComponent<GmMng>();
        root.AddComponent<ZucksAdStartShowBanner>();
        topBar = Obj("TopBar", root, 0, 2.9f, -1, "topbar_game");
        m.ScoreObj = Obj("ScoreObj", root, -4, 2.9f, -1.5f);
        m.Digs = Digits(m.ScoreObj, "ScrDig", 3, 0.3f, 0);
        m.Nums = Sprites("num", 0, 10);
        m.MissesObj = Obj("MissesObj", root, 2.2f, 2.9f, -1.5f);
        m.MissObj = Enumerable.Range(0, 3).Select(i => Obj("Miss" + i, m.MissesObj, i * 0.5f, 0, -0.1f, "miss_off").GetComponent<SpriteRenderer>()).ToArray();
        m.MissSprite = new[] { S("miss_off"), S("miss_on") };
        m.TimeBar = Obj("TimeBar", root, -2.2f, -3, -1, "timebar");
        m.TimeBar.transform.localScale = new Vector3(0, 1, 1);
        m.NewText = Text("NewText", root, -4.6f, 1.5f, -1);
        var buttons = new List<GmMenu> { Button<GmMenu>("StopBtn", root, 4.8f, 2.9f, -1.5f) };
        buttons.Add(Button<GmMenu>("ReplayBtn", root, 4.8f, -2.5f, -1));
        m.ReplayBtn = buttons[1].gameObject;
        m.ReplayDig = Digits(m.ReplayBtn, "ReplayDig", 1, 0.3f, 0);
        m.ReplayNums = m.Nums;
        buttons.Add(Button<GmMenu>("RecoveryBtn", root, 4.8f, -2.5f, -1));
        m.RecoveryBtn = buttons[2].gameObject;
        m.RecoveryBtn.SetActive(false);

        // Inactive modals whose collider covers the screen, their buttons in front of it.
        GameObject Modal(string name, params string[] names)
        {
            var modal = Obj(name, root, 0, 0, -3, "modal", 12, 7);
            buttons.AddRange(names.Select((n, i) => Button<GmMenu>(n, modal, 0, 1.5f - i * 0.8f, -0.5f)));
            modal.SetActive(false);
            return modal;
        }
        m.PauseModalN = Modal("PauseModalN", "Resume", "GiveUp", "Top", "Select", "TelleVio");
        m.PauseModalS = Modal("PauseModalS", "Resume", "Top", "Select");
        m.RcvryModal = Modal("RcvryModal", "RcvrYes", "RcvrNo");
        m.ContinueModal = Modal("ContinueModal", "CntnYes", "CntnNo");
        foreach (var b in buttons) b.GameScene = root;

        m.QueNo = Enumerable.Range(0, DataMng.MaxQueCnt).Select(i => i / 5 + "-" + i % 5).ToArray();
        var missMark = Obj("MissMark", null, 0, 0, -1, "miss_mark");
        var crctMark = Obj("CrctMark", null, 0, 0, -1, "crct_mark");
        m.Ques = Enumerable.Range(0, DataMng.MaxStageCnt).Select(s => BuildQuestion(s, missMark, crctMark)).ToArray();
        return root;
    }

    /// <summary>
    /// The picture, with its collider, and its five changes, each inactive with its own smaller
    /// collider in front of the picture, all on the picture's right half.
    /// </summary>
    static GameObject BuildQuestion(int stage, GameObject missMark, GameObject crctMark)
    {
        var root = Obj("Que" + stage, null, 0, -0.2f, -0.5f, "que" + stage, 7, 5, 0);
        var m = root.AddComponent<QueMng>();
        m.MissObj = missMark;
        m.CrctObj = crctMark;
        m.Faults = Enumerable.Range(0, 5).Select(q => Obj("Fault", root, 0.4f + q * 0.6f, 0.5f, -0.1f, "que" + stage + "_" + q, 0.5f, 0.5f, 0)).ToArray();
        foreach (var f in m.Faults)
        {
            f.AddComponent<WrongMng>().ParentObj = root;
            f.SetActive(false);
        }
        return root;
    }

    static GameObject BuildSelect(out GameObject topBar)
    {
        var root = Obj("SelectScene", null, 0, 0, 0, "select_bg");
        var m = root.AddComponent<SelectMng>();
        root.AddComponent<ZucksAdStartShowRelativeBanner>();
        topBar = Obj("TopBar", root, 0, 2.9f, -1, "topbar_select");
        m.Digs = Digits(Obj("StarCnt", root, 0, 2.3f, -1, "star_on"), "CntDig", 3, 1, 0);
        m.Nums = Sprites("num", 0, 10);
        var buttons = new List<SelectMenu>();
        m.Boards = Enumerable.Range(0, 8).Select(i =>
        {
            var board = Obj("Stage" + i, root, -3.6f + i % 4 * 2.4f, i < 4 ? 1 : -1.4f, -1, "board");
            var sb = board.AddComponent<StageBoard>();
            sb.Digs = Digits(board, "StgDig", 2, 0.15f, 0.8f);
            sb.Nums = m.Nums;
            sb.Image = Obj("Image", board, 0, 0.1f, -0.1f, "");
            sb.NotGetImg = S("locked");
            sb.StarSprite = new[] { S("star_off"), S("star_on") };
            sb.StarOffNum = Sprites("star_off_", 1, 5);
            sb.StarOnNum = Sprites("star_on_", 1, 5);
            var stars = Enumerable.Range(0, 5).Select(q => Button<SelectMenu>("Star" + q, board, -0.8f + q * 0.4f, -0.8f, -0.1f, 0.35f, 0.35f)).ToArray();
            buttons.AddRange(stars);
            sb.Stars = stars.Select(s => s.gameObject).ToArray();
            sb.StarsDig = sb.Stars.Select(s => Obj("StarDig", s, 0, 0, -0.1f, "").GetComponent<SpriteRenderer>()).ToArray();
            return board;
        }).ToArray();
        buttons.Add(Button<SelectMenu>("BackBtn", root, -4.6f, 2.9f, -1.5f));
        buttons.Add(Button<SelectMenu>("PrevBtn", root, -5.2f, -0.2f, -1, 0.8f));
        buttons.Add(Button<SelectMenu>("NextBtn", root, 5.2f, -0.2f, -1, 0.8f));
        foreach (var b in buttons) b.SelectScene = root;
        return root;
    }

    static GameObject BuildResult()
    {
        var root = Obj("ResultScene", null, 0, 0, 0, "result_bg");
        var m = root.AddComponent<RsltMng>();
        m.Nums = Sprites("num", 0, 10);
        m.ScrDigits = Obj("ScrDigits", root, 0, 1, -1);
        m.ScrDigs = Digits(m.ScrDigits, "ScrDig", 3, 0.3f, 0);
        m.ScrDigits.SetActive(false);
        m.StgDigits = Obj("StgDigits", root, 0, 1, -1);
        m.StgLvDigs = Digits(m.StgDigits, "StgLvDig", 2, -0.5f, 0);
        m.StgNoDigs = Digits(m.StgDigits, "StgNoDig", 1, 0.8f, 0);
        m.StgDigits.SetActive(false);
        m.BestText = Text("BestText", root, 0, 1.8f, -1);
        m.FullText = Text("FullText", root, 0, 1.8f, -1);
        var names = new[] { "Share", "TelleVio", "Retry", "Ranking", "Select" };
        foreach (var b in names.Select((n, i) => Button<RsltMenu>(n, root, -4.4f + i * 2.2f, -2.4f, -1))) b.ResultScene = root;
        return root;
    }
}
