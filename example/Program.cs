// The start: plays the host's part for a battle with the enemy named on the command line, running
// frames of the engine stand-in on keys typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Battle.EnemyNames.Contains(args[0]))
        {
            Console.Error.WriteLine("Give one enemy: " + string.Join(", ", Battle.EnemyNames));
            return 1;
        }
        Enemy enemy = Battle.Build(args[0]);
        Engine.Frames(1);
        Show(enemy);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            float wait = 0;
            if (words.Length == 1 && Seconds(words[0], out wait))
            {
                Engine.Seconds(wait);
            }
            else if (Enum.GetNames<KeyCode>().Contains(words[0]) && (words.Length == 1 || (words.Length == 2 && Seconds(words[1], out wait))))
            {
                Engine.Hold(Enum.Parse<KeyCode>(words[0]));
                if (words.Length == 1)
                {
                    Engine.Frames(1);
                }
                else
                {
                    Engine.Seconds(wait);
                }
                Engine.Hold();
            }
            else
            {
                Console.WriteLine("Not a key or a number, skipped: " + line);
                continue;
            }
            if (Engine.LoadedScene != null)
            {
                Console.WriteLine("Scene " + Engine.LoadedScene + " (the main menu) is loaded: the battle is over.");
                return 0;
            }
            Show(enemy);
        }
        return 0;
    }

    private static bool Seconds(string word, out float seconds)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
    }

    /// <summary>
    /// What the screen shows: each visible text with its colour, and where the heart and the enemy
    /// stand.
    /// </summary>
    private static void Show(Enemy enemy)
    {
        foreach (TextMeshProUGUI text in Battle.Texts)
        {
            if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
            {
                Color c = text.color;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1}  (colour {2:0.##}, {3:0.##}, {4:0.##})", text.gameObject.name, text.text, c.r, c.g, c.b));
            }
        }
        Console.WriteLine("  heart at " + Place(PlayerHeart.Instance.transform.position) + ", " + enemy.gameObject.name + " at " + Place(enemy.transform.position));
    }

    private static string Place(Vector3 position)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", position.x, position.y);
    }
}
