// The start: does the host's part that the Unity engine does for the game's scripts. It builds the
// scene and prefabs that the scripts look up, loads the scene on the stand-in engine in stubs/ and
// plays it in real time, about 30 frames a second, from commands typed one per line, until the
// game quits.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) {
        Host.UsePlayerPrefsFile(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        var canvas = LoadScene();
        var commands = new BlockingCollection<string>();
        new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) {
                commands.Add(line);
            }
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        double waitUntil = 0;
        bool running = true;
        while (running) {
            while (Time.time >= waitUntil && commands.TryTake(out var line)) {
                waitUntil = Time.time + Run(canvas, line.Trim());
            }
            Thread.Sleep(33);
            double now = clock.Elapsed.TotalSeconds;
            running = Host.Step((float)(now - last));
            last = now;
        }
        Show(canvas);
    }

    /// <summary>
    /// Builds the scene and the prefabs that ShowUIManage loads, registers the prefabs and loads the
    /// scene; returns its root, Canvas.
    /// </summary>
    public static GameObject LoadScene() {
        Host.RegisterPrefab("Hint", new GameObject("Hint", typeof(Text), typeof(HintManage)));
        Host.RegisterPrefab("NumHint", new GameObject("NumHint", typeof(Text), typeof(NumHintManage)));
        var detail = new GameObject("Detail", typeof(Button), typeof(DetailManage));
        Add(detail, "Info", typeof(Text));
        Host.RegisterPrefab("Detail", detail);

        var canvas = new GameObject("Canvas", typeof(ContentManage), typeof(GoldManage), typeof(VIPManage),
            typeof(BossManage), typeof(TimeManage), typeof(EquipManage), typeof(BegManage), typeof(PickManage),
            typeof(WorkManage), typeof(ShopManage), typeof(InvestManage), typeof(ShowUIManage),
            typeof(GameQuitTimeManage), typeof(Test));
        Add(canvas, "Top/Gold/Number", typeof(Text));
        Add(canvas, "Top/VIP/Name", typeof(Button));
        Add(canvas, "Top/VIP/Number", typeof(Text));
        Add(canvas, "BossBG/Boss/Blood", typeof(Text));
        Add(canvas, "BossBG/Attack", typeof(Button));
        Add(canvas, "Content/Equip/Number", typeof(Text));
        Add(canvas, "Content/Time/Number", typeof(Text));
        Add(canvas, "Content/MakeMoney/Beg", typeof(Button));
        foreach (var name in new[] { "Beg", "Pick", "Work", "Shop" }) {
            Add(canvas, "Content/MakeMoney/" + name + "/Rank/Number", typeof(Text));
            Add(canvas, "Content/MakeMoney/" + name + "/Cost/Number", typeof(Text));
            if (name != "Beg") {
                Add(canvas, "Content/MakeMoney/" + name + "/Upgrade", typeof(Button));
            }
        }
        Add(canvas, "Content/MakeMoney/Invest/Upgrade", typeof(Button));
        Add(canvas, "Button", typeof(Button));
        Add(canvas, "Button/Text", typeof(Text));
        Host.LoadScene(canvas);
        return canvas;
    }

    /// <summary>
    /// Adds the object at the path below root, with any parents it lacks; the last one gets the components.
    /// </summary>
    private static void Add(GameObject root, string path, params Type[] components) {
        var parent = root.transform;
        var names = path.Split('/');
        for (int i = 0; i < names.Length; i++) {
            var found = parent.Find(names[i]);
            if (found == null) {
                found = new GameObject(names[i], i == names.Length - 1 ? components : Type.EmptyTypes).transform;
                found.parent = parent;
            }
            parent = found;
        }
    }

    /// <summary>
    /// Runs one command; returns the game time to let run before the next.
    /// </summary>
    private static float Run(GameObject canvas, string line) {
        var parts = line.Split(' ', 2);
        var argument = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0]) {
            case "":
                return 0;
            case "click":
                var button = GameObject.Find(argument)?.GetComponent<Button>();
                if (button == null) {
                    Console.WriteLine("no Button at " + argument);
                } else {
                    Host.Click(button);
                }
                return 0;
            case "key":
                if (Enum.TryParse(argument, out KeyCode key)) {
                    Host.PressKey(key);
                    // The key is down for one frame: let that frame run first.
                    return 0.01f;
                }
                Console.WriteLine("unknown key: " + argument);
                return 0;
            case "wait":
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
                    return seconds;
                }
                Console.WriteLine("not a number of seconds: " + argument);
                return 0;
            case "show":
                Show(canvas);
                return 0;
            default:
                Console.WriteLine("unknown command: " + line);
                return 0;
        }
    }

    /// <summary>
    /// Prints every Text in the scene as "path: text", one line each.
    /// </summary>
    private static void Show(GameObject canvas) {
        foreach (var text in canvas.GetComponentsInChildren<Text>()) {
            var path = text.gameObject.name;
            for (var parent = text.transform.parent; parent != null; parent = parent.parent) {
                path = parent.gameObject.name + "/" + path;
            }
            Console.WriteLine(path + ": " + text.text.Replace("\n", " "));
        }
        Console.WriteLine();
    }
}
