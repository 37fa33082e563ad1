using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, run through the stand-in's steps.</summary>
public class RulesTests
{
    [Fact]
    public void ScoreLabelShowsFourDigitsClampedTo0To9999()
    {
        Play.Load("test2");
        // The label is read only after a short run, and test2 starts it at 1000.
        Play.For(0.02f);
        ScoreLabel label = Play.Stadium.scoreLabels[0];
        Assert.Equal("1000", Program.Digits(label));
        // 12345 is clamped to 9999, -7 is clamped to 0000, and 7 is padded to 0007.
        foreach ((int value, string shown) in new[] { (4321, "4321"), (12345, "9999"), (-7, "0000"), (7, "0007") })
        {
            label.newValue = value;
            Play.For(0.02f);
            Assert.Equal(shown, Program.Digits(label));
        }
    }

    [Fact]
    public void PaletteRefusesASpriteNot2PixelsWideAnd2HighAndAColourMappedTwice()
    {
        foreach ((int width, int height) in new[] { (3, 3), (2, 1) })
        {
            // Each pass registers the "palette" scene again with a sprite of the given size, so
            // both 3x3 and 2x1 must make loading throw.
            SceneRunner.Register("palette", () =>
                new GameObject("palette").AddComponent<SwapPalette>().paletteSprite = Sprite.Create(new Texture2D(width, height), 1));
            Assert.Throws<ArgumentException>(() => SceneRunner.Load("palette"));
        }
        PalleteSwapper swapper = new PalleteSwapper();
        swapper.MapColor(new Color(1, 1, 1), new Color(1, 0, 0));
        // Mapping white a second time throws, even when the target colour differs.
        Assert.Throws<ArgumentException>(() => swapper.MapColor(new Color(1, 1, 1), new Color(0, 0, 1)));
    }

    [Fact]
    public void SoundsProviderGivesTheOnlyClipOrNothing()
    {
        Play.Load("test2");
        AudioClip only = new AudioClip("only", 1);
        Assert.Same(only, SoundsProvider.GetInstance().GetSound(new List<AudioClip> { only }));
        Assert.Null(SoundsProvider.GetInstance().GetSound(new List<AudioClip>()));
    }

    [Fact]
    public void MusicTempoMovesAlongTheClipsAndStopsAtEitherEnd()
    {
        Play.Load("test2");
        Play.For(0.02f);
        SoundsPlayer sounds = SoundsPlayer.GetInstance();
        string[] heard = new string[6];
        // The third up stays on "music fast" because the tempo stops at the last clip.
        for (int i = 0; i < 3; i++)
        {
            sounds.MusicUpTempo();
            heard[i] = sounds.musicSource.clip.name;
        }
        sounds.MusicDownTempo();
        heard[3] = sounds.musicSource.clip.name;
        sounds.MusicDownTempo();
        sounds.MusicDownTempo();
        heard[4] = sounds.musicSource.clip.name;
        sounds.MusicUpTempo();
        // Reset goes back to "music slow", the clip that the first up moved on from.
        sounds.MusicTempoReset();
        heard[5] = sounds.musicSource.clip.name;
        Assert.Equal(new[] { "music medium", "music fast", "music fast", "music medium", "music slow", "music slow" }, heard);
        Assert.True(sounds.musicSource.isPlaying);
    }
}
