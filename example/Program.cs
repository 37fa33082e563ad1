using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part of the Unity engine: loads a scene, plays it in fixed steps with the keys
/// of a key script, and prints once a second what a player would see.
/// Start: dotnet run --project example -- SCENE SECONDS [KEYS]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2 || args.Length > 3 || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- SCENE SECONDS [KEYS]");
            return 1;
        }
        List<KeyPress> keys;
        try
        {
            keys = args.Length == 3 ? ReadKeys(File.ReadAllLines(args[2])) : new List<KeyPress>();
        }
        catch (FormatException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        Scenes.Register();
        SceneRunner.Load(args[0]);
        Play(seconds, keys, true);
        return 0;
    }

    public class KeyPress
    {
        public float time;
        public KeyCode key;
        public bool down;
    }

    /// <summary>One line a key: "&lt;time in seconds&gt; &lt;KeyCode name&gt; down|up".</summary>
    public static List<KeyPress> ReadKeys(string[] lines)
    {
        List<KeyPress> keys = new List<KeyPress>();
        for (int i = 0; i < lines.Length; i++)
        {
            string[] words = lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words.Length != 3 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float time)
                || !Enum.TryParse(words[1], out KeyCode key) || !Enum.IsDefined(key) || (words[2] != "down" && words[2] != "up"))
            {
                throw new FormatException("key file line " + (i + 1) + " cannot be read: " + lines[i]);
            }
            keys.Add(new KeyPress { time = time, key = key, down = words[2] == "down" });
        }
        return keys;
    }

    /// <summary>Plays the loaded scene for the given game time, setting each key at its time.</summary>
    public static void Play(float seconds, List<KeyPress> keys, bool screen)
    {
        int steps = (int)Math.Round(seconds / Time.fixedDeltaTime);
        for (int step = 0; step < steps; step++)
        {
            foreach (KeyPress press in keys.Where(k => Math.Round(k.time / Time.fixedDeltaTime) == step))
            {
                Input.SetKey(press.key, press.down);
            }
            SceneRunner.Step();
            if (screen && (step + 1) % 50 == 0)
            {
                Console.WriteLine(Screen());
            }
        }
    }

    /// <summary>What a player would see now.</summary>
    public static string Screen()
    {
        string line = "screen " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ":";
        StadiumCollider stadium = UnityEngine.Object.FindObjectsOfType<StadiumCollider>().FirstOrDefault();
        if (stadium == null)
        {
            return line + string.Concat(UnityEngine.Object.FindObjectsOfType<Supporter>().Select(s =>
                " " + s.gameObject.name + " under " + s.transform.parent?.gameObject.name + " wears " + Outfit(s)));
        }
        return line + " scores" + string.Concat(stadium.scoreLabels.Select(l => " " + Digits(l)))
            + " | waving" + string.Concat(stadium.sectors.Select(s => " " + Waving(s)))
            + " | goal animation " + (stadium.goalAnim.enabled ? "on" : "off");
    }

    /// <summary>The four digits that a score label's sprites show, a dash where none shows yet.</summary>
    public static string Digits(ScoreLabel label)
    {
        return string.Concat(new[] { label.t1000, label.t100, label.t10, label.t1 }.Select(r =>
            r.sprite == null ? "-" : label.numSprites.IndexOf(r.sprite).ToString()));
    }

    public static int Waving(Sector sector)
    {
        return sector.supporters.Count(s => s.GetComponent<Animator>().GetBool("waving"));
    }

    /// <summary>The regular outfit colour the supporter's renderer shows (bottom-left pixel).</summary>
    public static Color Outfit(Supporter supporter)
    {
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        supporter.GetComponent<SpriteRenderer>().GetPropertyBlock(block);
        Texture2D texture = block.GetTexture("_MainTex") as Texture2D ?? supporter.GetComponent<SpriteRenderer>().sprite.texture;
        return texture.GetPixel(0, 0);
    }
}
