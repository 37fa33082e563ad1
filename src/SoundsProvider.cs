/*
 * Maps each Sound value to an inspector-filled clip list and hands out either the list or one
 * random clip from it. The static instance set in Awake is how SoundsPlayer reaches it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundsProvider : MonoBehaviour
{

    private static SoundsProvider singleton;

    public List<AudioClip> random_atmosphere, approval,
            disaproval, refereeLongWhistle, refereeShortWhistle,
            success, fail, ballkick, music;

    public static SoundsProvider GetInstance()
    {
        return singleton;
    }

    private void Awake()
    {
        singleton = this;
    }

    /// <summary>
    /// Returns the field's own list, so a caller that changes the list changes the provider's clips
    /// too.
    /// </summary>
    public List<AudioClip> GetSounds(Sound sound)
    {
        switch(sound)
        {
            case Sound.RANDOM_ATMO:
                return random_atmosphere;
            case Sound.YEAH:
                return approval;
            case Sound.BOO:
                return disaproval;
            case Sound.REFEREE_LONG:
                return refereeLongWhistle;
            case Sound.REFEREE_SHORT:
                return refereeShortWhistle;
            case Sound.SUCCESS:
                return success;
            case Sound.FAIL:
                return fail;
                case Sound.BALLKICK:
                return ballkick;
            case Sound.MUSIC:
                return music;
            // Reached only for integers outside the enum's members, such as (Sound)42.
            default:
                return null;
        }
    }

    /// <summary>
    /// Uses the same mapping as GetSounds, but picks one clip through the list overload.
    /// </summary>
    public AudioClip GetSound(Sound sound)
    {
        switch (sound)
        {
            case Sound.RANDOM_ATMO:
                return GetSound(random_atmosphere);
            case Sound.YEAH:
                return GetSound(approval);
            case Sound.BOO:
                return GetSound(disaproval);
            case Sound.REFEREE_LONG:
                return GetSound(refereeLongWhistle);
            case Sound.REFEREE_SHORT:
                return GetSound(refereeShortWhistle);
            case Sound.SUCCESS:
                return GetSound(success);
            case Sound.FAIL:
                return GetSound(fail);
                case Sound.BALLKICK:
                return GetSound(ballkick);
                case Sound.MUSIC:
                return GetSound(music);
            default:
                return null;
        }
    }

    /// <summary>
    /// An empty list gives null and a single clip is returned directly. Otherwise Range(0, Count)
    /// excludes Count, so each clip has chance 1/Count.
    /// </summary>
    public AudioClip GetSound(List<AudioClip> sounds)
    {
        if (sounds.Count == 0)
        {
            return null;
        }
        if (sounds.Count == 1)
        {
            return sounds[0];
        }
        return sounds[UnityEngine.Random.Range(0, sounds.Count)];
    }

}
