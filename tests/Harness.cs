using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as a fresh app run against the stand-in server, which it starts once on loopback.
/// </summary>
public static class Harness
{
    public static readonly string Server = StartServer();
    static StringWriter output = new StringWriter();

    static string StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Start(port, null);
        return "127.0.0.1:" + port;
    }

    public static string Log
    {
        get { return output.ToString(); }
    }

    /// <summary>
    /// A new app run: empty data folder (or the given preferences), the player signed in when an id
    /// is given, the game's statics as at launch.
    /// </summary>
    public static void NewRun(string fbId = null, Dictionary<string, int> prefs = null, string server = null)
    {
        UnityHost.Reset();
        output = new StringWriter();
        Console.SetOut(output);
        string dir = Path.Combine(Path.GetTempPath(), "quiztests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (prefs != null)
            File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), prefs.Select(p => p.Key + "=" + p.Value));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("GAME_SERVER", server ?? Server);
        Environment.SetEnvironmentVariable("FB_USER_ID", fbId);
        Environment.SetEnvironmentVariable("FB_USER_NAME", fbId == null ? null : "Player " + fbId);
        Environment.SetEnvironmentVariable("FB_USER_EMAIL", fbId == null ? null : fbId + "@example.com");
        SetStatic(typeof(GameManager), "isIntroFirst", false);
        SetStatic(typeof(EvlaRixPromoBanner), "gameIDs", null);
        SetStatic(typeof(EvlaRixPromoBanner), "promoImageTexture", new Dictionary<string, Texture2D>());
        Scenes.Register();
    }

    /// <summary>
    /// A new app run started at the Quiz scene, run until the level screen shows.
    /// </summary>
    public static GameManager StartQuiz(string fbId = null, Dictionary<string, int> prefs = null, string server = null)
    {
        NewRun(fbId, prefs, server);
        UnityHost.LoadScene("Quiz");
        Frames(4);
        return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            UnityHost.Frame(1f / 30);
    }

    /// <summary>
    /// Runs frames until the condition holds, waiting for real network replies in between.
    /// </summary>
    public static void RunUntil(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            UnityHost.Frame(1f / 30);
            Thread.Sleep(2);
        }
    }

    public static void Click(string name)
    {
        Assert.True(Scenes.Click(name), "cannot press " + name);
    }

    public static bool Pressable(string name)
    {
        GameObject go = GameObject.Find(name);
        return go && go.GetComponent<Button>().interactable && go.GetComponent<Button>().enabled;
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static int RightOption(GameManager game)
    {
        string right = game._QType == GameManager.QuestionType.QUESTIONIMAGE ? game.QuestionSprite.sprite.name : game.Currentlevelstring[game.MyQuesIndex - 1];
        return Enumerable.Range(0, 4).First(i => game.OptionsBox[i].transform.GetChild(0).GetComponent<Text>().text == right);
    }

    /// <summary>
    /// Answers the current question right or wrong and waits for the next one.
    /// </summary>
    public static void Answer(GameManager game, bool right)
    {
        int option = RightOption(game);
        Click("OptionClick" + (right ? option : (option + 1) % 4));
        Frames(8);
    }

    /// <summary>
    /// Answers all ten questions of the open level, the first rightCount right.
    /// </summary>
    public static void PlayLevel(GameManager game, int rightCount)
    {
        for (int i = 0; i < 10; i++)
            Answer(game, i < rightCount);
    }

    public static string Api(string json)
    {
        using (HttpClient client = new HttpClient())
            return client.GetStringAsync("http://" + Server + "/CasualGamesAPI/GameApiServlet?jsonString=" + Uri.EscapeDataString(json)).Result;
    }

    public static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }
}
