/*
 * Prints each report with the engine time, then reads commands until input ends or
 * Application.Quit: wait N, press, press esc, or walk X Z; unknown lines are skipped, and each
 * accepted command prints the visible UI, score, positions, held item and remaining enemies.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the host: loads the level as scene 0, steps frames and passes on typed keys and walking.
Engine.onReport = line => Console.WriteLine($"{Engine.time:F2}s {line}");
Level.Load();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Invariant culture, so 2.5 parses under any locale; bad text throws.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    if (words.Length == 2 && words[0] == "wait")
        Engine.Wait(Number(1));
    else if (words.Length == 2 && words[0] == "press")
    {
        Engine.Press(words[1] == "esc");
        Engine.Step();
    }
    else if (words.Length == 3 && words[0] == "walk")
    {
        var walker = GameManager.Instance.player.charAgent;
        walker.isStopped = false;
        walker.SetDestination(new Vector3(Number(1), 0, Number(2)));
    }
    else
        continue;
    var game = GameManager.Instance;
    var shown = new[] { game.scoreUI, game.creditsUI, game.pressAnyKeyUI, game.endingUI, game.pressEsc }.Where(o => o.activeSelf).Select(o => o.name);
    var player = game.player;
    // Destroyed enemies count as false and drop out.
    var enemies = game.enemies.Where(e => e).Select(e => e.transform.position);
    Console.WriteLine($"{Engine.time:F2}s ui [{string.Join(", ", shown)}] score {game.scoreLabel.text} player {player.transform.position} holds {player.itemOnHand?.itemType.ToString() ?? "nothing"} enemies {string.Join(" ", enemies)}");
}
