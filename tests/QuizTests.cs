/*
 * Drives the quiz scene through button clicks and frame steps, then checks what the player sees
 * and which coin balance and level counts remain. Most tests start from a progress dictionary
 * built by Prefs, so level locks, entry fees, answer marking, hints, skips, end-screen payouts,
 * rewarded video, sharing, outside links and banner visibility are all checked against a known
 * balance. Buttons are found by object name, so the checks depend on those names and on the child
 * order inside level buttons and option boxes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests
{
    /// <summary>
    /// Builds the stored progress a test starts from; each count is the highest level its tab
    /// opens, which is why the tests treat that level as the newest one and the only one that
    /// charges an entry fee.
    /// </summary>
    static Dictionary<string, int> Prefs(int image, int international, int domestic, int coin)
    {
        return new Dictionary<string, int>
        {
            { "TOTAL_IMAGE_LEVEL_ACTIVE", image },
            { "TOTAL_INT_LEVEL_ACTIVE", international },
            { "TOTAL_DOM_LEVEL_ACTIVE", domestic },
            { "coin", coin }
        };
    }

    [Fact]
    public void LevelScreenOpensTabsAndLevelsByProgress()
    {
        // With no progress given, only the image tab and its first level accept presses, a locked
        // level keeps its first child shown, and the fee label reads 20.
        Harness.StartQuiz();
        Assert.True(Harness.Pressable("menulevel1"));
        Assert.False(Harness.Pressable("menulevel2"));
        Assert.False(Harness.Pressable("menulevel3"));
        Assert.True(Harness.Pressable("Imagelevel1"));
        Assert.False(Harness.Pressable("Imagelevel2"));
        Assert.True(GameObject.Find("Imagelevel2").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(" Fee:             20", GameObject.Find("Imagelevel1").transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("Image Level", Harness.Text("levelsText"));

        // All twelve image levels cleared: the international tab opens at its first level.
        Harness.StartQuiz(null, Prefs(13, 0, 0, 100));
        Assert.True(Harness.Pressable("menulevel2"));
        Assert.False(Harness.Pressable("menulevel3"));
        Assert.Equal("", GameObject.Find("Imagelevel3").transform.GetChild(1).GetComponent<Text>().text);
        Harness.Click("menulevel2");
        Assert.Equal("International Level", Harness.Text("levelsText"));
        Assert.True(Harness.Pressable("internationallevel1"));
        Assert.False(Harness.Pressable("internationallevel2"));
        // GameObject.Find returns only active objects, so the null shows the image level list was
        // hidden when the international tab opened.
        Assert.Null(GameObject.Find("Imagelevel1"));

        // An international count of 11 is enough to open the domestic tab.
        Harness.StartQuiz(null, Prefs(13, 11, 0, 100));
        Assert.True(Harness.Pressable("menulevel3"));
        Harness.Click("menulevel3");
        Assert.Equal("Domestic Level", Harness.Text("levelsText"));
        Assert.True(Harness.Pressable("domlevel1"));
    }

    [Fact]
    public void ImageLevelTakesFeeOnlyOnNewestLevelAndShowsQuestion()
    {
        // With an image count of 3, level 1 is an old level and costs nothing, while level 3 is
        // the newest and costs 20: the balance stays 100, then drops to 80, and the coin label
        // follows.
        GameManager game = Harness.StartQuiz(null, Prefs(3, 0, 0, 100));
        Harness.Click("Imagelevel1");
        Assert.Equal(100, game.coin);
        Assert.True(Harness.Active("gamescr"));
        Assert.False(Harness.Active("level_bg"));
        Assert.Equal("Image Quiz", Harness.Text("Quiz"));
        Assert.Equal(game.Level1Images[0].name, game.QuestionSprite.sprite.name);
        Assert.Equal("AB de Villiers", game.OptionsBox[0].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("20", Harness.Text("countdown"));

        Harness.Click("homebtn");
        Harness.Click("Imagelevel3");
        Assert.Equal(80, game.coin);
        Assert.Equal("80", Harness.Text("totalcoin"));
        Assert.Equal(game.Level3Images[0].name, game.QuestionSprite.sprite.name);
    }

    [Fact]
    public void NewestLevelUnderTwentyCoinsShowsFreeCoinPopup()
    {
        // 15 coins is under the 20 fee for the newest level, so the popup opens instead of the
        // game and no coins are taken.
        GameManager game = Harness.StartQuiz(null, Prefs(1, 0, 0, 15));
        Harness.Click("Imagelevel1");
        Assert.True(Harness.Active("freecoinpopup"));
        Assert.False(Harness.Active("gamescr"));
        Assert.Equal(15, game.coin);
        Harness.Click("popup_close");
        Assert.False(Harness.Active("freecoinpopup"));
    }

    [Fact]
    public void DomesticLevelShowsItsTextQuestion()
    {
        // Domestic level 1 is newest under a count of 1, so it costs 20; its question is text, so
        // the question image is hidden.
        GameManager game = Harness.StartQuiz(null, Prefs(13, 11, 1, 100));
        Harness.Click("menulevel3");
        Harness.Click("domlevel1");
        Assert.Equal(80, game.coin);
        Assert.Equal("Domestic Quiz", Harness.Text("Quiz"));
        Assert.Equal(game.level1dom[0], Harness.Text("quextiontext"));
        Assert.False(Harness.Active("QuestionSprite"));
        Assert.Equal("Chris Gayle", game.OptionsBox[3].transform.GetChild(0).GetComponent<Text>().text);

        // International level 1 is old under a count of 11, so entry is free and the balance stays
        // at 80, well above the 10 that sends a retry home; retrying after a zero-score run must
        // keep the international title.
        Harness.Click("homebtn");
        Harness.Click("menulevel2");
        Harness.Click("internationallevel1");
        Harness.PlayLevel(game, 0);
        Harness.Click("tryagain");
        Assert.Equal("International Quiz", Harness.Text("Quiz"));
    }

    [Fact]
    public void InternationalLevelsShowTheirOwnQuestions()
    {
        GameManager game = Harness.StartQuiz(null, Prefs(13, 7, 0, 100));
        Harness.Click("menulevel2");
        Harness.Click("internationallevel1");
        Assert.Equal("International Quiz", Harness.Text("Quiz"));
        Assert.Equal(game.level1international[0], Harness.Text("quextiontext"));
        foreach (int level in new[] { 5, 6, 7 })
        {
            Harness.Click("homebtn");
            Harness.Click("internationallevel" + level);
            // Reads the public field named level<N>international by reflection, so renaming those
            // fields breaks this check; under a count of 7, levels 5 to 7 are all open.
            string[] questions = (string[])typeof(GameManager).GetField("level" + level + "international").GetValue(game);
            Assert.Equal(questions[0], Harness.Text("quextiontext"));
        }
    }

    [Fact]
    public void AnswersMarkRightWrongSkipAndTimeout()
    {
        // Entering the newest level costs 20, leaving 80 before any answer.
        GameManager game = Harness.StartQuiz(null, Prefs(1, 0, 0, 100));
        Harness.Click("Imagelevel1");
        int right = Harness.RightOption(game);
        // A right answer turns its box and the first indicator green and locks the other options
        // until the next question, which eight frames are enough to bring up.
        Harness.Click("OptionClick" + right);
        Assert.Equal("green_btn", game.OptionsBox[right].GetComponent<Image>().sprite.name);
        Assert.Equal("greenindicator", game.ansindicator[0].GetComponent<Image>().sprite.name);
        Assert.False(Harness.Pressable("OptionClick" + (right + 1) % 4));
        Harness.Frames(8);
        Assert.Equal("2", Harness.Text("Questioncount"));

        int wrong = (Harness.RightOption(game) + 1) % 4;
        Harness.Click("OptionClick" + wrong);
        Assert.Equal("redid", game.OptionsBox[wrong].GetComponent<Image>().sprite.name);
        Assert.Equal("redindicator", game.ansindicator[1].GetComponent<Image>().sprite.name);
        Harness.Frames(8);

        // Option 5 is the skip button: it takes 10 coins, 80 down to 70, and marks the question
        // green like a right answer.
        Harness.Click("OptionClick5");
        Assert.Equal(70, game.coin);
        Assert.Equal("greenindicator", game.ansindicator[2].GetComponent<Image>().sprite.name);
        Harness.Frames(8);

        // The first wait leaves question four on screen inside its 20 countdown; the second runs
        // it out, which marks it red and moves on to question five.
        Harness.Frames(19 * 30);
        Assert.Equal("4", Harness.Text("Questioncount"));
        Harness.Frames(3 * 30);
        Assert.Equal("redindicator", game.ansindicator[3].GetComponent<Image>().sprite.name);
        Assert.Equal("5", Harness.Text("Questioncount"));

        // Question 1, the skipped question 3 and six more right answers make 8 of 10, since the
        // wrong answer and the timeout count against.
        for (int i = 4; i < 10; i++)
            Harness.Answer(game, true);
        Assert.True(Harness.Active("endscr"));
        Assert.Equal("(8/10)", Harness.Text("yougot"));
    }

    [Fact]
    public void SkipAndHintNeedTheirCoins()
    {
        // Level 1 is old under an image count of 2, so no fee is taken and the balance stays 8:
        // enough for the 5-coin hint but not the 10-coin skip.
        GameManager game = Harness.StartQuiz(null, Prefs(2, 0, 0, 8));
        Harness.Click("Imagelevel1");
        Assert.False(Harness.Pressable("OptionClick5"));
        Assert.True(Harness.Pressable("HintOperation"));
        // A balance dropped to 4 only shows on the hint button once the next question loads.
        game.coin = 4;
        Harness.Answer(game, true);
        Assert.False(Harness.Pressable("HintOperation"));
    }

    [Fact]
    public void HintCostsFiveAndLeavesTheRightOptionAndOneOther()
    {
        GameManager game = Harness.StartQuiz(null, Prefs(1, 0, 0, 100));
        Harness.Click("Imagelevel1");
        // 100 minus the 20 entry fee and the 5 hint cost gives 75.
        Harness.Click("HintOperation");
        Assert.Equal(75, game.coin);
        // The hint disables two wrong options, leaving the right one and one other; the hint and
        // the skip then stay locked for that question.
        List<int> open = Enumerable.Range(0, 4).Where(i => Harness.Pressable("OptionClick" + i)).ToList();
        Assert.Equal(2, open.Count);
        Assert.Contains(Harness.RightOption(game), open);
        Assert.False(Harness.Pressable("HintOperation"));
        Assert.False(Harness.Pressable("OptionClick5"));
    }

    [Fact]
    public void EndScreenPaysByRightAnswersOnNewestLevelOnly()
    {
        // A first clear of the newest level pays by stars: 10 right gives three stars and 40
        // coins, so 80 after the fee becomes 120 and the image count moves to 2.
        GameManager game = Harness.StartQuiz(null, Prefs(1, 0, 0, 100));
        Harness.Click("Imagelevel1");
        Harness.PlayLevel(game, 10);
        Assert.Equal(120, game.coin);
        Assert.Equal("40", Harness.Text("amount"));
        Assert.Equal("Congrats", Harness.Text("betterluck"));
        Assert.True(Harness.Active("star3"));
        Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1));
        Assert.Contains("AdMob interstitial", Harness.Log);

        // Level 1 is no longer newest once the count moved, so neither the retry nor another
        // perfect run changes the balance.
        Harness.Click("tryagain");
        Assert.Equal(120, game.coin);
        Harness.PlayLevel(game, 10);
        Assert.Equal(120, game.coin);

        Harness.Click("next");
        Assert.True(Harness.Pressable("Imagelevel2"));
        // Replaying a cleared level pays nothing and says so on the end screen.
        Harness.Click("Imagelevel1");
        Harness.PlayLevel(game, 10);
        Assert.Equal(120, game.coin);
        Assert.Equal("you already earned", Harness.Text("al_earned"));

        // Try again resets to question 1 and hides the end screen.
        Harness.Click("tryagain");
        Assert.Equal("1", Harness.Text("Questioncount"));
        Assert.False(Harness.Active("endscr"));
        Harness.Click("homebtn");
        // Level 2 is now newest: 120 minus 20 is 100, and 8 right gives two stars and 30 coins, so
        // 130.
        Harness.Click("Imagelevel2");
        Harness.PlayLevel(game, 8);
        Assert.Equal(130, game.coin);
        Assert.True(Harness.Active("star2"));
        Assert.False(Harness.Active("star3"));

        Harness.Click("next");
        // 5 right gives one star and 20 coins, which only offsets the fee, and still opens level
        // 4.
        Harness.Click("Imagelevel3");
        Harness.PlayLevel(game, 5);
        Assert.Equal(130, game.coin);
        Assert.True(Harness.Active("star1"));
        Assert.False(Harness.Active("star2"));

        Harness.Click("next");
        Harness.Click("Imagelevel4");
        // 4 right earns no star and no coins, so the fee leaves 110 and the count stays at 4.
        Harness.PlayLevel(game, 4);
        Assert.Equal(110, game.coin);
        Assert.Equal("BetterLuck Next Time", Harness.Text("betterluck"));
        Assert.False(Harness.Active("star1"));
        Assert.Equal(4, PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1));
    }

    [Fact]
    public void TryAgainUnderTwentyCoinsGoesHome()
    {
        GameManager game = Harness.StartQuiz(null, Prefs(3, 0, 0, 100));
        Harness.Click("Imagelevel1");
        // Setting the balance to 10 after the fee leaves too few coins for another try, so try
        // again returns to the level screen.
        game.coin = 10;
        Harness.PlayLevel(game, 0);
        Harness.Click("tryagain");
        Assert.True(Harness.Active("level_bg"));
        Assert.False(Harness.Active("gamescr"));
    }

    [Fact]
    public void RewardedVideoGivesFortyCoinsOnceAndEarlyCloseReopensButton()
    {
        // The watch button opens only while the balance is under 20; 10 qualifies.
        GameManager game = Harness.StartQuiz(null, Prefs(1, 0, 0, 10));
        Assert.True(Harness.Pressable("watchvideo"));
        Assert.DoesNotContain("Exception", Harness.Log);

        // With the ad set to close before the reward, the button locks while the ad runs and
        // unlocks again with no coins given.
        GoogleMobileAds.Api.RewardBasedVideoAd.closeBeforeReward = true;
        Harness.Click("watchvideo");
        Assert.False(Harness.Pressable("watchvideo"));
        Harness.Frames(2);
        Assert.Equal(10, game.coin);
        Assert.True(Harness.Pressable("watchvideo"));

        // A full showing pays 40 once: 10 becomes 50 and later frames add nothing.
        Harness.Click("watchvideo");
        Assert.Equal(50, game.coin);
        Harness.Frames(3);
        Assert.Equal(50, game.coin);
        Assert.DoesNotContain("Exception", Harness.Log);
    }

    [Fact]
    public void RewardButtonStaysLockedWithTwentyCoins()
    {
        // 20 coins is not under the limit, so the button stays locked.
        Harness.StartQuiz(null, Prefs(1, 0, 0, 20));
        Harness.Frames(3);
        Assert.False(Harness.Pressable("watchvideo"));
    }

    [Fact]
    public void ShareWritesScreenshotPngAndHandsItToShareSheet()
    {
        Harness.StartQuiz();
        Harness.Click("sharebutton");
        Harness.Frames(1);
        // The screenshot is written under the temporary cache path with a fixed file name.
        string file = Path.Combine(Application.temporaryCachePath, "cricketiq.png");
        byte[] png = File.ReadAllBytes(file);
        // Checks the first four bytes against a fixed signature, then joins bytes 16 to 19
        // big-endian into one integer that must be 1280.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
        Assert.Equal(1280, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        // The log must show the same path handed to the share sheet.
        Assert.Contains("files " + file, Harness.Log);
    }

    [Fact]
    public void LinksOpenTheirUrlsAndPromoButtonsClosePromo()
    {
        Harness.StartQuiz();
        Harness.Click("moregames");
        Harness.Click("rateus");
        Harness.Click("follow_fb");
        Harness.Click("wcl");
        // Four clicks must log four different addresses in click order, each with the prefix its
        // own button uses.
        string[] urls = Harness.Log.Split('\n').Where(line => line.StartsWith("OpenURL ")).ToArray();
        Assert.Equal(4, urls.Distinct().Count());
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/dev?id=", urls[0]);
        Assert.StartsWith("OpenURL market://details?id=", urls[1]);
        Assert.StartsWith("OpenURL fb://page/", urls[2]);
        Assert.StartsWith("OpenURL market://details?id=", urls[3]);
        // Pressing these buttons also leaves the promo panel inactive.
        Assert.False(Harness.Active("promo"));
    }

    [Fact]
    public void BannerShowsWhilePlayingAndHidesOnMenus()
    {
        Harness.StartQuiz(null, Prefs(1, 0, 0, 100));
        Harness.Click("Imagelevel1");
        Assert.Contains("AdMob banner shown", Harness.Log);
        Harness.Click("homebtn");
        // Searching only after the last shown entry proves the hide came after entering the level.
        Assert.Contains("AdMob banner hidden", Harness.Log.Substring(Harness.Log.LastIndexOf("AdMob banner shown")));
    }
}
