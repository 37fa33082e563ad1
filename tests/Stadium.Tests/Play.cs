using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the example builds it and plays it, with keys set as a player presses them.</summary>
public static class Play
{
    public static StadiumCollider Stadium => UnityEngine.Object.FindObjectsOfType<StadiumCollider>().Single();

    public static void Load(string scene)
    {
        Scenes.Register();
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Input.SetKey(key, false);
        }
        SceneRunner.Load(scene);
    }

    public static void For(float seconds)
    {
        Program.Play(seconds, new List<Program.KeyPress>(), false);
    }

    public static void Until(Func<bool> condition, float seconds = 10)
    {
        for (int step = 0; step < seconds * 50 && !condition(); step++)
        {
            SceneRunner.Step();
        }
        Assert.True(condition());
    }

    public static void Key(KeyCode key, bool pressed)
    {
        Input.SetKey(key, pressed);
    }

    /// <summary>Whether the wave marker stands in the sector's stand.</summary>
    public static bool InSector(int number)
    {
        Vector3 marker = Stadium.transform.position, sector = Stadium.sectors[number].transform.position;
        return Math.Abs(marker.x - sector.x) < 2.5f && Math.Abs(marker.y - sector.y) < 1;
    }

    public static int Score(int player) => int.Parse(Program.Digits(Stadium.scoreLabels[player]));

    public static Color[] Outfits => new[] { new Color(0.8f, 0, 0), new Color(0, 0, 0.8f), new Color(1, 1, 1) };
}
