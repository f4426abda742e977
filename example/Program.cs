// The host's frame loop: starts at the Preloader scene, runs about 30 frames a second and takes
// typed commands (click <button>, key Escape, wait <seconds>, show, quit), printing the screen
// after each. End of input quits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 1f / 30;

    public static void Main()
    {
        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        Scenes.Register();
        UnityHost.LoadScene("Preloader");
        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (!UnityHost.hasQuit)
        {
            double frameStart = clock.Elapsed.TotalSeconds;
            UnityHost.Frame(FrameTime);
            string command;
            if (waitUntil > 0 && frameStart >= waitUntil)
            {
                waitUntil = 0;
                Show();
            }
            else if (frameStart >= waitUntil && commands.TryTake(out command))
            {
                string[] words = command.Trim().Split(' ', 2);
                switch (words[0])
                {
                    case "click":
                        if (!Scenes.Click(words[1]))
                            Console.WriteLine("cannot press " + words[1]);
                        break;
                    case "key":
                        UnityHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                        break;
                    case "wait":
                        waitUntil = frameStart + double.Parse(words[1]);
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                }
                if (words[0] != "wait")
                    Show();
            }
            int rest = (int)((frameStart + FrameTime - clock.Elapsed.TotalSeconds) * 1000);
            if (rest > 0)
                Thread.Sleep(rest);
        }
    }

    /// <summary>
    /// Prints the active texts, the buttons (locked when they cannot be pressed) and the sprites of
    /// the active images.
    /// </summary>
    static void Show()
    {
        List<string> texts = new List<string>(), buttons = new List<string>(), images = new List<string>();
        Collect(GameObject.Find("Canvas"), texts, buttons, images);
        Console.WriteLine("--- screen ---");
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        Console.WriteLine("buttons: " + string.Join(" ", buttons));
        Console.WriteLine("images: " + string.Join(" ", images));
    }

    static void Collect(GameObject go, List<string> texts, List<string> buttons, List<string> images)
    {
        if (!go || !go.activeSelf)
            return;
        Text text = go.GetComponent<Text>();
        if (text != null && text.text.Trim().Length > 0)
            texts.Add(text.text.Trim());
        Button button = go.GetComponent<Button>();
        if (button != null)
            buttons.Add("[" + go.name + (button.enabled && button.interactable ? "]" : " locked]"));
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
            images.Add(image.sprite.name);
        foreach (Transform child in go.transform)
            Collect(child.gameObject, texts, buttons, images);
    }
}
