// The start: builds the scene and runs the player loop in real time, about 30 frames a second,
// taking commands from standard input until quit or the end of the input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // With a first argument its full path becomes the save folder; otherwise a GameStudio
        // folder under the user's local application data is used, and SpecialFolderOption.Create
        // makes that parent folder exist first.
        Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0])
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameStudio");
        Directory.CreateDirectory(Application.persistentDataPath);
        Console.WriteLine("saves: " + Application.persistentDataPath);
        Console.WriteLine("commands: click NAME, type NAME TEXT, key A, show, quit");
        // Build only creates objects and sets fields: no script gets Awake or Start until the
        // first PlayerLoop.Step below.
        Scene.Build();

        var lines = new BlockingCollection<string>();
        // Console.ReadLine blocks, so reading runs on its own thread and frames keep running while
        // nothing is typed; IsBackground lets the process end while that thread still waits.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            // Each frame lasts the real time since the previous Step rather than a fixed 33 ms, so
            // sleep jitter and slow frames still reach Time.deltaTime; the first frame gets the
            // near-zero time since the clock started.
            PlayerLoop.Step((float)(now - last));
            last = now;
            // Commands run between frames, so a key press takes effect in the next Step, while a
            // click invokes its listeners at once.
            while (lines.TryTake(out var line))
            {
                if (!Execute(line)) lines.CompleteAdding();
            }
            // CompleteAdding only stops new lines; lines already queued behind quit are still
            // taken and run, and the loop ends once the queue is also empty.
            if (lines.IsCompleted) break;
            Thread.Sleep(33);
        }
        Application.Quit();
    }

    /// <summary>
    /// Runs one command line; false for quit. Unknown commands and names are told in one line.
    /// </summary>
    public static bool Execute(string line)
    {
        // At most three parts, the third keeping the rest of the line: "type input游戏名 my game"
        // gives the name input游戏名 and the text "my game".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                Show();
                break;
            case "key":
                // Parsing is case-sensitive, so "key a" is unknown, while numeric text such as
                // "key 97" also parses.
                if (Enum.TryParse<KeyCode>(name, out var key)) Input.Press(key);
                else Console.WriteLine("unknown key: " + name);
                break;
            case "click":
                // Inactive objects are found too, so a hidden control gets the "not active" line,
                // not "unknown name"; a button wins over a toggle of the same name.
                var button = Named<Button>(name);
                var toggle = Named<Toggle>(name);
                if (button == null && toggle == null) Console.WriteLine("unknown name: " + name);
                else if (!(button?.Click() ?? toggle.Click())) Console.WriteLine(name + " is not active or not interactable");
                break;
            case "type":
                var input = Named<InputField>(name);
                if (input == null) Console.WriteLine("unknown name: " + name);
                else if (!input.Type(words.Length > 2 ? words[2] : "")) Console.WriteLine(name + " is not active or not interactable");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    private static T Named<T>(string name) where T : Component
    {
        // The first match in creation order, so a repeated name such as 时间 reaches only the first
        // object that has it.
        return UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.name == name);
    }

    /// <summary>
    /// The screen: every Text active in hierarchy that shows something, the controls and the sound.
    /// </summary>
    private static void Show()
    {
        var texts = UnityEngine.Object.FindObjectsOfType<Text>(false);
        foreach (var text in texts.Where(t => t.text.Length > 0))
        {
            // Names are counted over all active texts, empty ones included; a repeated name gets
            // its parent's prefix, as in list奖杯[0]/时间.
            bool shared = texts.Count(t => t.name == text.name) > 1;
            Console.WriteLine((shared ? text.transform.parent.name + "/" : "") + text.name + ": " + text.text);
        }
        foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>(false))
            Console.WriteLine(button.name + ": button" + (button.interactable ? "" : ", not interactable"));
        foreach (var toggle in UnityEngine.Object.FindObjectsOfType<Toggle>(false))
            Console.WriteLine(toggle.name + ": toggle " + (toggle.isOn ? "on" : "off"));
        foreach (var input in UnityEngine.Object.FindObjectsOfType<InputField>(false))
            Console.WriteLine(input.name + ": input \"" + input.text + "\"" + (input.interactable ? "" : ", locked"));
        // A sound that does not loop counts as playing only in its start frame, so a click sound
        // shows here only until the next Step.
        var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>(false).Where(a => a.isPlaying).Select(a => a.name);
        Console.WriteLine("playing: " + string.Join(", ", playing));
    }
}
