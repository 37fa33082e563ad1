using UnityEngine;

/// <summary>
/// Sound categories that SoundsProvider maps to clip lists.
/// Names each sound the game can play, from crowd reactions to whistles, kicks and music.
/// </summary>
public enum Sound
{
    RANDOM_ATMO,
    YEAH,
    BOO,
    REFEREE_LONG,
    REFEREE_SHORT,
    SUCCESS,
    FAIL,
    BALLKICK,
    MUSIC
}
