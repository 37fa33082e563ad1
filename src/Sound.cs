/// <summary>
/// Sound categories that SoundsProvider maps to clip lists.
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
