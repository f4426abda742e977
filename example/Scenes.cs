// The host's part of the two Unity scenes, Preloader and Quiz: builds the objects the scenes held,
// sets the fields the inspector set, loads the question data and wires each button to its handler.
// Art is not here: images get blank placeholder sprites named for what they show.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using RalmeTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        UnityHost.RegisterScene("Preloader", Preloader);
        UnityHost.RegisterScene("Quiz", Quiz);
    }

    /// <summary>
    /// Presses the active button of that name when it is enabled and interactable.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Button button = go ? go.GetComponent<Button>() : null;
        if (button == null || !button.enabled || !button.interactable)
            return false;
        button.onClick.Invoke();
        return true;
    }

    static void Preloader()
    {
        GameObject canvas = new GameObject("Canvas");
        Image fill = Node("fill", canvas).AddComponent<Image>();
        fill.sprite = Blank("loading bar");
        preloadersc loader = new GameObject("preloader").AddComponent<preloadersc>();
        Set(loader, "fill", fill);
        Set(loader, "unit", 30f);
    }

    static void Quiz()
    {
        GameObject managerObject = new GameObject("GameManager");
        GameManager game = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<HTTPCommunication>();
        game.admob = new GameObject("Admob").AddComponent<Admob>();
        GameObject sound = new GameObject("audiomanager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<audiomanager>().clips = new[] { "correct", "wrong", "next", "win", "loose" }
            .Select(clip => AudioClip.Create(clip, 44100, 1, 44100, false)).ToArray();
        foreach (string sprite in new[] { "greenindicator", "blueid", "redid", "redindicator", "blackindicator", "green_btn" })
            typeof(GameManager).GetField(sprite).SetValue(game, Blank(sprite));
        LoadQuestions(game);

        GameObject canvas = new GameObject("Canvas");
        game.totalcoin = Label(canvas, "totalcoin");
        game.fbFrame = Node("fbFrame", canvas, false);
        game.fbimage = Node("fbimage", game.fbFrame).AddComponent<Image>();
        game.fb_text = Label(game.fbFrame, "fb_text");

        game.level_bg = Node("level_bg", canvas);
        game.levelsText = Label(game.level_bg, "levelsText");
        game.imageTab = Press(game.level_bg, "menulevel1", () => game.menulevel(1)).gameObject;
        game.intTab = Press(game.level_bg, "menulevel2", () => game.menulevel(2)).gameObject;
        game.domTab = Press(game.level_bg, "menulevel3", () => game.menulevel(3)).gameObject;
        game.imagelevelspanel = Panel(game.level_bg, "Imagelevel", 12, game.Imagelevel);
        game.internationallevelpanel = Panel(game.level_bg, "internationallevel", 10, game.internationallevel);
        game.domesticlevelpanel = Panel(game.level_bg, "domlevel", 10, game.domlevel);
        game.rewardButton = Press(game.level_bg, "watchvideo", game.watchvideo);
        Press(game.level_bg, "leader", game.leader);
        Press(game.level_bg, "sharebutton", game.sharebutton);
        Press(game.level_bg, "moregames", game.moregames);
        Press(game.level_bg, "rateus", game.rateus);
        Press(game.level_bg, "follow_fb", game.follow_fb);

        LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        levels.ParentLevelObj = new[] { game.imageTab, game.domTab, game.intTab };
        levels.ImageLevelObj = Children(game.imagelevelspanel);
        levels.DomesticLevelObj = Children(game.domesticlevelpanel);
        levels.InternatonalLevelObj = Children(game.internationallevelpanel);

        game.gamescr = Node("gamescr", canvas, false);
        game.Quiz = Label(game.gamescr, "Quiz");
        game.level_text = Label(game.gamescr, "level_text");
        game.Questioncount = Label(game.gamescr, "Questioncount");
        game.countdown = Label(game.gamescr, "countdown");
        game.quextiontext = Label(game.gamescr, "quextiontext");
        game.imageframe = Node("imageframe", game.gamescr);
        game.QuestionSprite = Node("QuestionSprite", game.imageframe).AddComponent<Image>();
        game.OptionsBox = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int option = i;
            game.OptionsBox[i] = Press(game.gamescr, "OptionClick" + i, () => game.OptionClick(option)).gameObject;
            Label(game.OptionsBox[i], "text");
        }
        game.ansindicator = Enumerable.Range(1, 10).Select(i => Node("ansindicator" + i, game.gamescr)).ToArray();
        foreach (GameObject indicator in game.ansindicator)
            indicator.AddComponent<Image>();
        game.skip = Press(game.gamescr, "OptionClick5", () => game.OptionClick(5));
        game.HintButton = Press(game.gamescr, "HintOperation", game.HintOperation);
        Press(game.gamescr, "homebtn", game.homebtn);

        game.endscr = Node("endscr", canvas, false);
        game.betterluck = Label(game.endscr, "betterluck");
        game.yougottext = Label(game.endscr, "yougottext", "You got").gameObject;
        game.yougot = Label(game.endscr, "yougot");
        game.star1 = Picture(game.endscr, "star1", "star");
        game.star2 = Picture(game.endscr, "star2", "star");
        game.star3 = Picture(game.endscr, "star3", "star");
        game.reward = Node("reward", game.endscr);
        Label(Node("coins", game.reward), "amount");
        game.al_earned = Node("al_earned", game.endscr);
        game.alearned = game.al_earned.AddComponent<Text>();
        Press(game.endscr, "tryagain", game.tryagain);
        Press(game.endscr, "next", game.next);
        game.promo1 = Node("promo1", game.endscr, false);
        game.promotionimage1 = Enumerable.Range(1, 4).Select(i => Picture(game.promo1, "promotionimage" + i, "promo game " + i)).ToArray();
        foreach (GameObject image in game.promotionimage1)
            image.SetActive(false);

        game.promo = Node("promo", canvas);
        Press(game.promo, "flickspinner", game.flickspinner);
        Press(game.promo, "wcl", game.wcl);
        Press(game.promo, "robber", game.robber);
        Press(game.promo, "umpirescall", game.umpirescall);
        Press(game.promo, "close", game.close);

        game.freecoinpopup = Node("freecoinpopup", canvas, false);
        Label(game.freecoinpopup, "message", "Not enough coins: watch a video for 40 free coins");
        Press(game.freecoinpopup, "popup_close", game.popup_close);

        game.leaderBoard = Node("leaderBoard", canvas, false);
        LeaderBoardManager._DifficultyText = Label(game.leaderBoard, "difficulty");
        LeaderBoardManager._CurrentScoreText = Label(game.leaderBoard, "score");
        LeaderBoardManager._CurrentRankText = Label(game.leaderBoard, "rank");
        LeaderBoardManager._ContentParent = Node("content", game.leaderBoard);
        game.loading_dis = Label(game.leaderBoard, "loading_dis", "Loading...").gameObject;
        game.loading_dis.SetActive(false);
        GameObject board = game.leaderBoard;
        Press(game.leaderBoard, "leaderboard_close", () => board.SetActive(false));
        LeaderBoardManager._RedBg = Blank("red");
        LeaderBoardManager._BlueBg = Blank("blue");
        LeaderBoardManager._GreenBg = Blank("green");
        LeaderBoardManager._PurpleBg = Blank("purple");
        GameObject row = Node("ProfileObj", new GameObject("prefabs"));
        row.transform.parent.gameObject.SetActive(false);
        Node("background", row).AddComponent<Image>();
        Node("picture", row).AddComponent<Image>();
        Label(row, "rank");
        Label(row, "name");
        Label(row, "score");
        LeaderBoardManager._ProfileContent = row;

        game.introAdPopup = Popup(canvas, "intro");
        game.exitPopup = Popup(canvas, "exit");
    }

    static EvlaRixPromoBanner Popup(GameObject canvas, string prefix)
    {
        GameObject popup = Node(prefix + "AdPopup", canvas, false);
        EvlaRixPromoBanner banner = popup.AddComponent<EvlaRixPromoBanner>();
        GameObject panel = Node("panel", popup);
        panel.AddComponent<Animator>();
        Node("image", panel).AddComponent<Image>();
        Press(panel, prefix + "_onGoToGame", banner.onGoToGame);
        Press(panel, prefix + "_closepopup", banner.closepopup);
        Press(panel, prefix + "_closeapp", banner.closeapp);
        return banner;
    }

    /// <summary>
    /// Sets GameManager's question fields from GameManager.json: texts and answers as they are,
    /// image questions as placeholder sprites named by their answers.
    /// </summary>
    static void LoadQuestions(GameManager game)
    {
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameManager.json"));
        foreach (JsonProperty field in JsonDocument.Parse(json).RootElement.EnumerateObject())
        {
            string[] values = field.Value.EnumerateArray().Select(value => value.GetString()).ToArray();
            FieldInfo target = typeof(GameManager).GetField(field.Name);
            target.SetValue(game, target.FieldType == typeof(Sprite[]) ? values.Select(Blank).ToArray() : (object)values);
        }
    }

    static GameObject Panel(GameObject parent, string prefix, int count, Action<int> open)
    {
        GameObject panel = Node(prefix + "spanel", parent);
        for (int i = 1; i <= count; i++)
        {
            int level = i;
            GameObject button = Press(panel, prefix + i, () => open(level)).gameObject;
            Picture(button, "lock", "lock");
            Label(button, "won");
            Label(button, "fee");
        }
        return panel;
    }

    static GameObject[] Children(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).ToArray();
    }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Picture(GameObject parent, string name, string sprite)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>().sprite = Blank(sprite);
        return go;
    }

    static Button Press(GameObject parent, string name, UnityAction action)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static Sprite Blank(string name)
    {
        Texture2D texture = new Texture2D(4, 4);
        texture.name = name;
        return Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
