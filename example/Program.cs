/*
 * Each non-empty line is split on spaces and its first word picks the action. A recognised command
 * is followed by half a second of frames. An unknown or malformed command prints the usage line
 * and runs no frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: the host's part of the Unity player. It registers the scenes, loads scene 0 and runs
// frames, reading commands from standard input (see README.md).
Scenes.Register(args.Contains("--zone-image"));
SceneManager.LoadScene(0);
Player.Run(0.5f);
string line;
// Ends at the end of input, on quit, or once the game has asked to quit.
while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // The invariant culture makes '.' the decimal point; text that is not a number throws and
    // stops the program.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "click" when words.Length == 2 || words.Length == 4:
            if (!Player.Click(words[1], words.Length == 4 ? new Vector2(Number(2), Number(3)) : (Vector2?) null))
                Console.WriteLine("no active object " + words[1]);
            break;
        case "key" when words.Length == 2 && words[1] == "escape":
            Player.KeyUp(KeyCode.Escape);
            break;
        case "wait" when words.Length == 2:
            Player.Run(Number(1));
            break;
        case "look":
            Player.Look().ForEach(Console.WriteLine);
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("commands: click NAME [X Y], key escape, wait SECONDS, look, quit");
            continue;
    }

    Player.Run(0.5f);
}
