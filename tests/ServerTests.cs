/*
 * Runs the quiz against a live backend through its JSON request API, using fresh random player ids
 * so rows left by other runs don't collide. Helpers read and write a player's row directly, so
 * tests can seed progress, start the scene, step frames until the server reply arrives, and then
 * check the row, the profile, the leaderboard and the popups. Game data travels as the image,
 * international and domestic counts plus coins, joined by colons.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests
{
    static string NewId()
    {
        // Draws a twelve-digit id; the upper bound is exclusive.
        return System.Random.Shared.NextInt64(100000000000, 999999999999).ToString();
    }

    static string Row(string id)
    {
        // Returns the raw reply text, which callers search for fragments such as SUCCESS or a game
        // data string.
        return Harness.Api("{\"request\":\"getUserData\",\"fbId\":\"" + id + "\"}");
    }

    static void Save(string id, int score, string gameData)
    {
        // Writes a full row with an empty email; gameData is the colon-joined string the game
        // reads back as its counts and coins.
        Harness.Api("{\"request\":\"updateUserData\",\"fbId\":\"" + id + "\",\"name\":\"Player " + id + "\",\"emailId\":\"\",\"score\":" + score + ",\"gameData\":\"" + gameData + "\"}");
    }

    [Fact]
    public void NewPlayerSignsInAndGetsDefaultRow()
    {
        string id = NewId();
        GameManager game = Harness.StartQuiz(id);
        // A new id gets a row holding the default progress: image level 1, no other levels and 100
        // coins.
        Harness.RunUntil(() => Row(id).Contains("SUCCESS"));
        Assert.Contains("\"game_data\":\"1:0:0:100\"", Row(id));
        Harness.RunUntil(() => Harness.Log.Contains("\"updateUserData\",\"result\""));
        Assert.Equal("Player " + id, Harness.Text("fb_text"));
        Assert.Equal("picture of " + id, game.fbimage.sprite.name);
        Assert.Equal("100", Harness.Text("totalcoin"));

        // A second run with no email in the environment must still create the default row.
        string withoutEmail = NewId();
        Harness.NewRun(withoutEmail);
        Environment.SetEnvironmentVariable("FB_USER_EMAIL", null);
        UnityHost.LoadScene("Quiz");
        Harness.RunUntil(() => Row(withoutEmail).Contains("1:0:0:100"));
    }

    [Fact]
    public void ReturningPlayerGetsLevelsAndCoinsBack()
    {
        string id = NewId();
        // Seeding 5:3:2:70 must come back as 70 coins, image levels through 5, and the other two
        // counts stored in PlayerPrefs.
        Save(id, 6, "5:3:2:70");
        GameManager game = Harness.StartQuiz(id);
        Harness.RunUntil(() => game.coin == 70);
        Assert.Equal("70", Harness.Text("totalcoin"));
        Assert.True(Harness.Pressable("Imagelevel5"));
        Assert.False(Harness.Pressable("Imagelevel6"));
        Assert.Equal(3, PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0));
    }

    [Fact]
    public void FinishedLevelIsSentToServer()
    {
        string id = NewId();
        GameManager game = Harness.StartQuiz(id);
        Harness.RunUntil(() => Row(id).Contains("1:0:0:100"));
        Harness.Click("Imagelevel1");
        Harness.PlayLevel(game, 10);
        // After a perfect first run the row reads 2:0:0:120, since 100 minus the 20 fee plus the
        // 40 payout is 120; the leaderboard score of 1 counts that one cleared level.
        Harness.RunUntil(() => Row(id).Contains("2:0:0:120"));
        string board = Harness.Api("{\"request\":\"getLeaderBoard\",\"fbId\":\"" + id + "\"}");
        Assert.Contains("{\"fb_id\":\"" + id + "\",\"name\":\"Player " + id + "\",\"score\":\"1\"}", board);
    }

    [Fact]
    public void LeaderboardShowsServerRowsBestFirstWithRank()
    {
        string id = NewId();
        // Scores above a million put these rows ahead of others on the shared server, in the order
        // 1000003, the player's own 1000002, 1000001, then the guest row.
        Save(id, 1000002, "13:11:3:50");
        Save(NewId(), 1000003, "1:0:0:100");
        Save(NewId(), 1000001, "1:0:0:100");
        Save("guest" + NewId(), 1000000, "1:0:0:100");
        GameManager game = Harness.StartQuiz(id);
        Harness.RunUntil(() => game.coin == 50);
        Harness.Click("leader");
        Harness.RunUntil(() => GameObject.Find("ProfileObj3") != null);
        Transform content = GameObject.Find("content").transform;
        Transform first = content.GetChild(0), second = content.GetChild(1), third = content.GetChild(2);
        Assert.Equal(new[] { "1", "1000003" }, new[] { first.GetChild(2).GetComponent<Text>().text, first.GetChild(4).GetComponent<Text>().text });
        Assert.Equal("Player " + id, second.GetChild(3).GetComponent<Text>().text);
        Assert.Equal("1000001", third.GetChild(4).GetComponent<Text>().text);
        Assert.Equal("red", first.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("picture of " + id, second.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("Your Rank : 2", Harness.Text("rank"));
        // Completed levels for 13:11:3 are each count minus one: 12 + 10 + 2 = 24.
        Assert.Equal("Completed Level : 24", Harness.Text("score"));
        Harness.Click("leaderboard_close");
        Assert.False(Harness.Active("leaderBoard"));
    }

    [Fact]
    public void IntroPopupPromotesAnotherGameAndCloses()
    {
        Harness.StartQuiz();
        EvlaRixPromoBanner intro = GameObject.Find("introAdPopup").GetComponent<EvlaRixPromoBanner>();
        // Waits for the opening animation to reach full scale before reading the image.
        Harness.RunUntil(() => intro.transform.localScale.x == 1);
        string image = intro.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name;
        // The sprite name minus its last four characters is the other game's id, which must differ
        // from this app's own.
        string game = image.Substring(0, image.Length - 4);
        Assert.NotEqual(Application.identifier, game);
        Harness.Click("intro_onGoToGame");
        Assert.Contains("OpenURL market://details?id=" + game, Harness.Log);

        Harness.Click("intro_closepopup");
        // Closing animates first: the popup is still active after 20 frames and gone after 15
        // more.
        Harness.Frames(20);
        Assert.True(Harness.Active("introAdPopup"));
        Harness.Frames(15);
        Assert.False(Harness.Active("introAdPopup"));
    }

    [Fact]
    public void EscapeOpensExitPopupWhoseCloseAppQuits()
    {
        Harness.StartQuiz();
        UnityHost.PressKey(KeyCode.Escape);
        Harness.Frames(1);
        Assert.True(Harness.Active("exitAdPopup"));
        Harness.RunUntil(() => GameObject.Find("exitAdPopup").transform.localScale.x == 1);
        Harness.Click("exit_closeapp");
        // The quit waits for the popup to close, which 35 frames cover.
        Harness.Frames(35);
        Assert.True(UnityHost.hasQuit);
        Assert.Contains("Call 5 ", Harness.Log);
    }

    [Fact]
    public void FailedServerClosesPopupAndLeavesGameUsable()
    {
        // Port 1 on the loopback address refuses connections, so sign-in fails; the intro popup
        // must still close and a level must still open.
        Harness.StartQuiz(NewId(), null, "127.0.0.1:1");
        Harness.RunUntil(() => !Harness.Active("introAdPopup"));
        Harness.RunUntil(() => Harness.Log.Contains("Connection refused"));
        Assert.DoesNotContain("Exception", Harness.Log);
        Harness.Click("Imagelevel1");
        Assert.Equal("LEVEL1", Harness.Text("level_text"));
    }
}
