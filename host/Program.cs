// The start: stands in for the Unity engine's player. It builds the scenes (Scenes.cs), runs the
// stand-in's frame loop at 60 frames a second of game time and takes one typed command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                break;
        }
        return 0;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string[] cmd)
    {
        switch (cmd[0])
        {
            case "wait":
                EngineLoop.RunSeconds(float.Parse(cmd[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // The play screen's full-screen button; in a match the players read the touch itself. A shown dialog takes it.
                if (Scenes.DialogShown())
                    Console.WriteLine("the dialog takes the touch");
                else if (ScreenManager.Instance != null)
                    Console.WriteLine(Scenes.Send("ScreenGameplay", "OnInput"));
                else
                    EngineLoop.Click(Vector3.zero);
                EngineLoop.Step();
                break;
            case "send":
                Console.WriteLine(Scenes.Send(cmd[1], cmd[2]));
                EngineLoop.Step();
                break;
            case "press":
                Console.WriteLine(Scenes.Press(cmd[1]));
                EngineLoop.Step();
                break;
            case "type":
                // The on-screen keyboard opened last gets the text and reports done.
                if (TouchScreenKeyboard.Last == null)
                    Console.WriteLine("no keyboard open");
                else
                {
                    TouchScreenKeyboard.Last.text = string.Join(" ", cmd.Skip(1));
                    TouchScreenKeyboard.Last.done = true;
                }
                EngineLoop.Step();
                break;
            case "back":
                EngineLoop.PressKey(KeyCode.Escape);
                EngineLoop.Step();
                break;
            case "pause":
            case "resume":
                EngineLoop.SendApplicationPause(cmd[0] == "pause");
                EngineLoop.Step();
                break;
            case "net":
                Application.internetReachability = cmd[1] == "on"
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "show":
                Console.WriteLine(Scenes.Show());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + cmd[0]);
                break;
        }
        return true;
    }
}
