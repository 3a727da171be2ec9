/*
 * Runs the game from the console. The argument android sets the platform before the scene starts.
 * Each input line is echoed, split into a command word and one argument, and passed to Play, and
 * then the screen or a quit notice is printed. The loop ends on quit or end of input, and the
 * prefs are then saved.
 */
using System;
using UnityEngine;

// Does the engine's part: loads the scene, runs its frames and turns typed commands into input.
if (args.Length > 0 && args[0] == "android")
{
    Application.platform = RuntimePlatform.Android;
}
Play.Start();
Console.WriteLine(Play.Screen());
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ');
    string argument = words.Length > 1 ? words[1] : "";
    Console.WriteLine("> " + line);
    switch (words[0])
    {
        case "tap" when words.Length > 1:
            if (!Play.Tap(argument)) Console.WriteLine("Nothing named " + argument + " is on the screen");
            break;
        case "tap": Play.Tap(); break;
        case "swipe": Play.Swipe(argument == "left" ? -3 : 3); break;
        case "key" when argument == "escape": Play.Key(KeyCode.Escape); break;
        case "turn": Play.Turn(argument == "portrait" ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft); break;
        case "wait" when float.TryParse(argument, out float seconds): Play.Wait(seconds); break;
        default:
            Console.WriteLine("Commands: tap NAME, tap, swipe left|right, key escape, turn portrait|landscape, wait SECONDS");
            // An unknown or malformed command, such as wait without a number, prints only the help
            // and skips the screen.
            continue;
    }
    Console.WriteLine(Host.quit ? "The game quit." : Play.Screen());
}
PlayerPrefs.Save();
