/*
 * Plays the game's sounds through separate AudioSources, picking clips from SoundsProvider on each
 * call. It also steps the background music through the MUSIC clips as the pace changes. A static
 * instance set in Awake lets other scripts reach it. A random crowd sound may start on any frame
 * where that source is idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundsPlayer : MonoBehaviour
{
    private static SoundsPlayer instance;

    public AudioSource musicSource;
    public AudioSource atmosphere;
    public AudioSource randomAtmosphere;
    public float randomAtmoChance;

    public AudioSource success;
    public AudioSource failure;
    public AudioSource arcadeSuccess;
    public AudioSource arcadeFailure;
    public AudioSource shortWhistle;
    public AudioSource ballKick;

    public static SoundsPlayer GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    private List<AudioClip> musicClips;
    private int musicTempo = 0;

    public void Start()
    {
        // Start runs after every Awake at scene load, so SoundsProvider's instance is already set
        // here.
        musicClips = SoundsProvider.GetInstance().GetSounds(Sound.MUSIC);
    }

    public void Update()
    {
        PlayRandomAtmosphereSound();
    }

    private void PlayRandomAtmosphereSound()
    {
        if (!randomAtmosphere.isPlaying)
        {
            // The chance is rolled once per rendered frame, so the rate depends on frame rate:
            // 0.01 at 60 fps averages one sound after about 1.7 s of silence.
            if (UnityEngine.Random.Range(0.0f, 1.0f) < randomAtmoChance)
            {
                randomAtmosphere.clip = SoundsProvider.GetInstance().GetSound(Sound.RANDOM_ATMO);
                randomAtmosphere.Play();
            }
        }
    }

    public void MusicUpTempo()
    {
        // Steps up one clip and stops at the last; with three clips the index goes 0, 1, 2 and
        // further calls do nothing. Each change restarts the new clip from its beginning.
        if (musicTempo != musicClips.Count - 1)
        {
            musicTempo++;
            musicSource.Stop();
            musicSource.clip = musicClips[musicTempo];
            musicSource.Play();
        }
    }

    public void MusicDownTempo()
    {
        if (musicTempo != 0)
        {
            musicTempo--;
            musicSource.Stop();
            musicSource.clip = musicClips[musicTempo];
            musicSource.Play();
        }
    }

    public void MusicTempoReset()
    {
        musicTempo = 0;
        musicSource.Stop();
        musicSource.clip = musicClips[0];
        musicSource.Play();
    }

    /// <summary>
    /// The crowd cue and the arcade cue use their own sources, so both play together.
    /// </summary>
    public void PlaySuccess()
    {
        success.clip = SoundsProvider.GetInstance().GetSound(Sound.YEAH);
        arcadeSuccess.clip = SoundsProvider.GetInstance().GetSound(Sound.SUCCESS);
        success.Play();
        arcadeSuccess.Play();
    }

    public void PlayFailure()
    {
        failure.clip = SoundsProvider.GetInstance().GetSound(Sound.BOO);
        arcadeFailure.clip = SoundsProvider.GetInstance().GetSound(Sound.FAIL);
        failure.Play();
        arcadeFailure.Play();
    }

    public void PlayShortWhistle()
    {
        shortWhistle.clip = SoundsProvider.GetInstance().GetSound(Sound.REFEREE_SHORT);
        shortWhistle.Play();
    }

    public void PlayBallKick()
    {
        ballKick.clip = SoundsProvider.GetInstance().GetSound(Sound.BALLKICK);
        ballKick.Play();
    }

	internal void PlayGoal()
	{
        success.clip = SoundsProvider.GetInstance().GetSound(Sound.YEAH);
        success.Play();
	}
}
