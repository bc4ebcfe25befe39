/*
 * Runs the game from the console: Main loads the scene named by the first argument, then reads
 * input lines one at a time. Each line goes to Step, which sets the held keys and the mouse
 * position and then passes the frame count to Host.Run. After each line, Status prints a one-line
 * snapshot: the player, gun, HUD, enemies, boss, camera, end screens and spawned objects. Status
 * finds objects by name and reads from them, so it needs the objects that both scenes build.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

// The start: `dotnet run --project play -- level` (or endless), then one line of input per step:
// <frames> [KeyCode ...] [@x,y]   hold those keys (none: release all) for that many frames, mouse at screen point x,y
public static class Game
{
    public static void Main(string[] args)
    {
        // With no argument the level scene loads; any name other than level or endless throws
        // before any input is read.
        Load(args.Length > 0 ? args[0] : "level");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped, so an input script can hold
            // comments; only real steps print a status line.
            if (line.Trim() == "" || line.TrimStart().StartsWith("#"))
                continue;
            Step(line);
            Console.WriteLine(Status());
        }
    }

    public static void Load(string scene)
    {
        if (scene == "endless")
            Scenes.Endless();
        else if (scene == "level")
            Scenes.Level();
        else
            throw new ArgumentException("scene is level or endless: " + scene);
    }

    public static void Step(string line)
    {
        // words[0] is the frame count, so a line with no words fails at words[0] and a non-number
        // fails in int.Parse.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = new List<KeyCode>();
        foreach (string word in words.Skip(1))
            if (word.StartsWith("@"))
            {
                // Parsed with the invariant culture, so "@640.5,360" always reads a dot as the
                // decimal point and sets the mouse to (640.5, 360, 0); a point with one number
                // fails at xy[1].
                float[] xy = word.Substring(1).Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0f);
            }
            else
                keys.Add(Enum.Parse<KeyCode>(word, true));
        // Hold replaces the whole held set, so a step that lists no keys releases every key before
        // its frames run.
        Input.Hold(keys.ToArray());
        Host.Run(int.Parse(words[0]));
    }

    public static string Status()
    {
        var s = new List<string> { $"t={Host.time:0.00}" };
        GameObject player = GameObject.Find("Player");
        if (player == null)
            s.Add("player=gone");
        else
        {
            ChargeBlast gun = player.GetComponentInChildren<ChargeBlast>();
            Vector3 aim = gun.projectileSpawn.up;
            // The aim angle in degrees comes from the spawn point's up; for example, up (0, 1)
            // gives atan2(1, 0) = 90.
            s.Add($"player={(Vector2)player.transform.position} v={player.GetComponent<Rigidbody2D>().velocity} aim={Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg:0}");
            s.Add($"meter={gun.bulletMeter:0.0} speed={gun.speedcounter.text}");
            var modes = new[] { ("alt", gun.altFireUnlocked), ("recoil", gun.reverseRecoilMode), ("blackhole", gun.blackHoleMode), ("pulse", gun.pulseMode), ("giant", gun.giantMode), ("hydra", gun.hydraMode), ("BEAM", gun.BEAMMode) };
            // Only the modes that are on are listed, in this fixed order, for example
            // "modes=alt,BEAM".
            s.Add("modes=" + string.Join(",", modes.Where(m => m.Item2).Select(m => m.Item1)));
        }
        ModeCheck hud = GameObject.Find("HUD").GetComponent<ModeCheck>();
        s.Add($"mode={Name(hud.modeIndicator.color)} augment={Name(hud.augmentIndicator.color)}");
        s.Add("enemies=" + string.Join(" ", Host.Scene().Where(o => o.CompareTag("Enemy")).Select(e => $"{e.name}{(Vector2)e.transform.position}")));
        GameObject boss = GameObject.Find("Boss");
        if (boss != null)
            s.Add($"boss={boss.transform.localScale.x:0.00}");
        s.Add("camera=" + (GameObject.Find("Main Camera").GetComponent<Camera>().enabled ? "main" : "cutscene"));
        WinLoseOrBEAM manager = GameObject.Find("GameManager").GetComponent<WinLoseOrBEAM>();
        s.Add("screen=" + (manager.winScreen.activeSelf ? "win" : manager.loseScreen.activeSelf ? "lose" : "none"));
        // These parents exist only in the endless scene, so in the level scene the counts are left
        // out.
        foreach (string parent in new[] { "PowerupParent", "EnemyParent", "ObstacleParent" })
            if (GameObject.Find(parent) != null)
                s.Add($"{parent}={GameObject.Find(parent).transform.childCount}");
        if (manager.GetComponent<TouchGrass>() != null)
            s.Add($"grass={Host.Scene().Count(o => o.name == "Grass(Clone)")}");
        return string.Join(" ", s);
    }

    /// <summary>
    /// Components are compared exactly, so a colour such as (0.49, 0.5, 0.5) falls through to the
    /// raw "r,g,b" form; any colour with alpha 0 prints as none, whatever its RGB values.
    /// </summary>
    static string Name(Color c) =>
        c.a == 0f ? "none" : (c.r, c.g, c.b) switch
        {
            (0f, 0f, 1f) => "blue",
            (0f, 1f, 0f) => "green",
            (0.5f, 0.5f, 0.5f) => "grey",
            (1f, 1f, 1f) => "white",
            (1f, 0f, 1f) => "magenta",
            (1f, 0.5f, 0f) => "orange",
            _ => $"{c.r},{c.g},{c.b}"
        };
}
