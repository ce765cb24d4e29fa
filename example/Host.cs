using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: sets the saved settings, builds the scene (Scenes), passes on the
/// player's swipes, tilt and button clicks, runs the frames and shows the state as a line of text.
/// </summary>
public static class Host
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>A fresh engine, PlayerPrefs from key=value arguments, then the game scene, or the motor scene for "motor".</summary>
    public static void Start(params string[] args)
    {
        Engine.Reset();
        foreach (string[] pair in args.Where(a => a.Contains('=')).Select(a => a.Split('=')))
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1], Invariant));
        if (args.Contains("motor"))
            Scenes.Motor();
        else
            Scenes.Game();
    }

    /// <summary>Runs one command: left, right, up, down, tilt X, wait S, click OBJECT METHOD [ARG].</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "left": Swipe(-200, 0); break;
            case "right": Swipe(200, 0); break;
            case "up": Swipe(0, 200); break;
            case "down": Swipe(0, -200); break;
            case "tilt": Input.acceleration = new Vector3(float.Parse(words[1], Invariant), 0, 0); break;
            case "wait": Engine.Run(float.Parse(words[1], Invariant)); break;
            case "click":
                GameObject target = Engine.Find(words[1]);
                if (target == null)
                    return "no object " + words[1];
                target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            default: return "unknown command: " + line;
        }
        return Status();
    }

    static object Argument(string word)
    {
        return int.TryParse(word, out int number) ? number : (object)bool.Parse(word);
    }

    /// <summary>A touch that begins, and ends on the next frame 200 px away.</summary>
    static void Swipe(float dx, float dy)
    {
        Vector2 start = new Vector2(540, 960);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
        Engine.Frame();
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(start.x + dx, start.y + dy) } };
        Engine.Frame();
        Input.touches = new Touch[0];
    }

    public static string Status()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        PlayerMotor motor = player.GetComponent<PlayerMotor>();
        GameObject board = GameObject.FindGameObjectWithTag("ScoreBoard");
        Text score = board ? board.GetComponent<ScoreScript>().Scoretxt : motor.Scoretxt;
        Text coins = board ? board.GetComponent<ScoreScript>().Cointxt : motor.Cointxt;
        Vector3 p = player.transform.position;
        Strings keys = new Strings();
        string line = string.Format(Invariant, "t={0:F2} {1} at ({2:F2}, {3:F2}, {4:F2}) alive={5} paused={6} flying={7} score={8} coins={9} saved={10} kits={11}",
            Time.time, player.name, p.x, p.y, p.z, movement ? movement.isAlive : motor.isAlive, movement ? movement.ispause : motor.ispause,
            movement ? movement.isflying : motor.isflying, score.text, coins.text, Saved(keys.coin), Saved(keys.FirstAid));
        GameObject bonus = GameObject.FindGameObjectWithTag("BonusManager");
        if (bonus)
        {
            BonusManager powers = bonus.GetComponent<BonusManager>();
            line += string.Format(" magnet={0} shield={1} jetpack={2}", powers.ismagnet, powers.isshield, powers.isjetpack);
        }
        return line + " panels=" + string.Join(",", Engine.Find("Canvas").transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
    }

    static string Saved(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0).ToString(Invariant) : "-";
    }
}
