/*
 * Builders for the two named scenes that SceneRunner.Load runs before it sends Awake, so every
 * field set here is already in place when the scripts wake. BuildStadium builds the stadium scene
 * and BuildSupporterTest the supporter test scene. Both go through AddSupporterBuilder, which sets
 * up a recolouring palette and a supporter prefab that are kept out of the running scene. The
 * stadium builder links the objects by reference: one builder for all stands, a waypoint list and
 * sector list handed to the wave object, and one digit sprite list shared by all four score
 * labels. Make, AddSprite, Blank, Clips and Source are small helpers for placing objects, blank
 * art and named audio.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes built in code, as the editor would hold them: objects, their components and
/// the fields set on them. The art is blank placeholder textures, with only the pixels a script reads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The same two colours go into the palette's first filled row and the outfit texture's bottom
    /// row. The outfit's pixel (0,0), which Program.Outfit reads, starts as swapRegular.
    /// </summary>
    private static readonly Color swapRegular = new Color(1, 1, 1), swapShadow = new Color(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// The index here becomes the sector's Number and also picks its waypoints and its score label.
    /// Index 0 is top left, 1 top right, 2 bottom right and 3 bottom left.
    /// </summary>
    private static readonly Vector3[] sectorCentres =
        { new Vector3(-3.5f, 5.5f), new Vector3(3.5f, 5.5f), new Vector3(3.5f, -5.5f), new Vector3(-3.5f, -5.5f) };

    /// <summary>
    /// This must run before SceneRunner.Load, which throws for an unregistered name. The names
    /// given here are the ones passed to Load by Program.Main and the tests.
    /// </summary>
    public static void Register()
    {
        SceneRunner.Register("test2", BuildStadium);
        SceneRunner.Register("supporter", BuildSupporterTest);
    }

    /// <summary>
    /// No stands, pitch or sounds: only a host object carrying the builder and SupporterTest, which
    /// the test expects to be the parent of the supporter it finds.
    /// </summary>
    private static void BuildSupporterTest()
    {
        GameObject test = new GameObject("SupporterTest");
        AddSupporterBuilder(test);
        test.AddComponent<SupporterTest>();
    }

    private static void BuildStadium()
    {
        AddSounds();
        // One SupporterBuilder, with one palette and one prefab, is shared by all four
        // SectorFillers.
        SupporterBuilder supporterBuilder = AddSupporterBuilder(new GameObject("Stands"));

        // Four stands round the pitch, numbered in the order the wave goes: top left to right,
        // then bottom right to left.
        List<Sector> sectors = new List<Sector>();
        List<Transform> waypoints = new List<Transform>(), startingWaypoints = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            GameObject stand = Make("Sector " + i, null, sectorCentres[i].x, sectorCentres[i].y);
            stand.tag = "Sector";
            // The 5 by 2 box covers the three mock rows, which sit at local y -0.6, 0 and 0.6.
            stand.AddComponent<BoxCollider2D>().size = new Vector2(5, 2);
            SectorFiller filler = stand.AddComponent<SectorFiller>();
            filler.supporterBuilder = supporterBuilder;
            filler.sector = stand;
            filler.mockRows = new SpriteRenderer[3];
            for (int row = 0; row < 3; row++)
            {
                // Each row is 45 pixels wide at 10 pixels a unit, about 4.5 units. The filler
                // places seats along it; the test expects five from about x = -1.75.
                filler.mockRows[row] = AddSprite(Make("Row " + row, stand.transform, 0, 0.6f * (row - 1)), Blank(45, 2, 10));
            }
            Sector sector = stand.AddComponent<Sector>();
            sector.Number = i;
            sectors.Add(sector);

            // The direction is +1 for the top stands and -1 for the bottom ones. The start point
            // sits 2.3 behind the centre and the exit 3.5 ahead. For sector 0 that gives start x =
            // -5.8 and exit x = 0; for sector 2 (x 3.5), start 5.8 and exit 0.
            float direction = i < 2 ? 1 : -1;
            startingWaypoints.Add(Make("Start " + i, null, sectorCentres[i].x - direction * 2.3f, sectorCentres[i].y).transform);
            // Starts and exits alternate in this list (start 0, exit 0, start 1, ...), so each
            // exit ends up at an odd position.
            waypoints.Add(startingWaypoints[i]);
            waypoints.Add(Make("Exit " + i, null, sectorCentres[i].x + direction * 3.5f, sectorCentres[i].y).transform);
        }

        GameObject pitch = new GameObject("Footballers");
        Footballers footballers = pitch.AddComponent<Footballers>();
        // None of these boxes has a Rigidbody2D. The stub only pairs boxes where one side has one,
        // so footballers and goals overlap only with the ball or the wave.
        float[,] places = { { 0, 0 }, { -3, 2 }, { -3, -2 }, { 3, 2 }, { 3, -2 }, { 0, 3 } };
        for (int i = 0; i < places.GetLength(0); i++)
        {
            GameObject footballer = Make("Footballer " + i, pitch.transform, places[i, 0], places[i, 1]);
            footballer.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            footballer.AddComponent<Footballer>();
        }
        // The names come from the float, giving "Goal -7" and "Goal 7"; the tag is what marks
        // them.
        foreach (float x in new float[] { -7, 7 })
        {
            GameObject goal = Make("Goal " + x, pitch.transform, x, 0);
            goal.tag = "Goal";
            goal.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
            goal.AddComponent<Goal>();
        }
        // The pitch object stays at the origin, so the ball's local (0, -1) is also its world
        // position.
        GameObject ball = Make("Ball", pitch.transform, 0, -1);
        ball.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Ball>();

        GameObject wave = new GameObject("Wave");
        wave.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.6f);
        wave.AddComponent<Rigidbody2D>();
        StadiumCollider stadium = wave.AddComponent<StadiumCollider>();
        stadium.sectors = sectors;
        stadium.waypoints = waypoints;
        stadium.startingWaypoints = startingWaypoints;
        // 1, 3, 5 and 7 are where the four exit waypoints sit in the alternating list.
        stadium.firstToFollowWaypoints = new List<int> { 1, 3, 5, 7 };
        stadium.footballers = footballers;
        // The references run both ways: the stadium knows the footballers, and the footballers
        // know the stadium.
        footballers.stadiumCollider = stadium;
        // A one-pixel placeholder that starts disabled; the screen printout and the tests read
        // only its enabled flag.
        stadium.goalAnim = AddSprite(new GameObject("Goal animation"), Blank(1, 1, 1));
        stadium.goalAnim.enabled = false;

        // There are ten separate sprite instances, because Program.Digits finds a digit by IndexOf
        // in this list. List position is the digit shown, and the names only help when reading.
        List<Sprite> digits = new List<Sprite>();
        for (int d = 0; d < 10; d++)
        {
            digits.Add(Blank(3, 5, 10));
            digits[d].name = "digit " + d;
        }
        stadium.scoreLabels = new List<ScoreLabel>();
        for (int i = 0; i < 4; i++)
        {
            // Labels sit 1.3 times the stand's y, at 7.15 or -7.15, beyond the stands. The x
            // matches the stand above or below.
            GameObject label = Make("Score " + i, null, sectorCentres[i].x, sectorCentres[i].y * 1.3f);
            ScoreLabel scoreLabel = label.AddComponent<ScoreLabel>();
            scoreLabel.numSprites = digits;
            // Every digit slot starts with no sprite, so Digits prints "----" until the scripts
            // set one. Slots are 0.3 apart, from -0.45 to 0.45.
            scoreLabel.t1000 = AddSprite(Make("t1000", label.transform, -0.45f, 0), null);
            scoreLabel.t100 = AddSprite(Make("t100", label.transform, -0.15f, 0), null);
            scoreLabel.t10 = AddSprite(Make("t10", label.transform, 0.15f, 0), null);
            scoreLabel.t1 = AddSprite(Make("t1", label.transform, 0.45f, 0), null);
            stadium.scoreLabels.Add(scoreLabel);
        }
    }

    /// <summary>
    /// Clip lengths matter in the stub, where a source reports isPlaying for its clip's length
    /// after Play. For example, a 0.5 s failure clip is still playing 0.1 s later, as a test
    /// checks.
    /// </summary>
    private static void AddSounds()
    {
        GameObject sounds = new GameObject("Sounds");
        SoundsProvider provider = sounds.AddComponent<SoundsProvider>();
        provider.random_atmosphere = Clips(3, "crowd chant", "crowd clapping", "crowd drum");
        provider.approval = Clips(1.5f, "yeah", "cheer");
        provider.disaproval = Clips(1.5f, "boo", "whistling crowd");
        provider.refereeLongWhistle = Clips(2, "long whistle");
        provider.refereeShortWhistle = Clips(0.5f, "short whistle");
        provider.success = Clips(0.5f, "success chime", "success bell");
        provider.fail = Clips(0.5f, "fail buzz", "fail horn");
        provider.ballkick = Clips(0.2f, "kick", "thump");
        provider.music = Clips(60, "music slow", "music medium", "music fast");

        SoundsPlayer player = sounds.AddComponent<SoundsPlayer>();
        player.randomAtmoChance = 0.005f;
        player.musicSource = Source(sounds, "music");
        player.atmosphere = Source(sounds, "atmosphere");
        player.randomAtmosphere = Source(sounds, "random atmosphere");
        player.success = Source(sounds, "success");
        player.failure = Source(sounds, "failure");
        player.arcadeSuccess = Source(sounds, "arcade success");
        player.arcadeFailure = Source(sounds, "arcade failure");
        player.shortWhistle = Source(sounds, "short whistle");
        player.ballKick = Source(sounds, "ball kick");
    }

    /// <summary>
    /// The palette sprite is 2 pixels wide: row 0 is skipped, row 1 holds the colours the
    /// supporter texture wears, row 2 the main colours, row 3 another outfit.
    /// </summary>
    private static SupporterBuilder AddSupporterBuilder(GameObject host)
    {
        // The loop for i = 0..2 writes rows 1 to 3: regular colours at x 0 and shadows at x 1. Row
        // 0 keeps the texture's blank pixels.
        Texture2D palette = new Texture2D(2, 4);
        Color[] regular = { swapRegular, new Color(0.8f, 0, 0), new Color(0, 0, 0.8f) };
        Color[] shadow = { swapShadow, new Color(0.4f, 0, 0), new Color(0, 0, 0.4f) };
        for (int i = 0; i < regular.Length; i++)
        {
            palette.SetPixel(0, i + 1, regular[i]);
            palette.SetPixel(1, i + 1, shadow[i]);
        }
        SwapPalette swapPalette = host.AddComponent<SwapPalette>();
        swapPalette.paletteSprite = Sprite.Create(palette, 1);
        swapPalette.swapColorIndex = 0;
        swapPalette.mainColorsIndex = 1;

        // The outfit's bottom row holds the two swap colours. The top row is one colour that
        // appears in no palette row.
        Texture2D outfit = new Texture2D(2, 2);
        outfit.SetPixel(0, 0, swapRegular);
        outfit.SetPixel(1, 0, swapShadow);
        outfit.SetPixel(0, 1, new Color(0.9f, 0.7f, 0.6f));
        outfit.SetPixel(1, 1, new Color(0.9f, 0.7f, 0.6f));
        // A prefab is left out of the running scene, so it is never stepped or found. Supporters
        // exist only as instantiated copies, each with its own Animator for the "waving" flag.
        GameObject prefab = GameObject.Prefab("Supporter");
        AddSprite(prefab, Sprite.Create(outfit, 10));
        prefab.AddComponent<Animator>();
        prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        prefab.AddComponent<Supporter>();

        SupporterBuilder builder = host.AddComponent<SupporterBuilder>();
        builder.supporterPrefab = prefab;
        builder.swapPalette = swapPalette;
        return builder;
    }

    /// <summary>
    /// The parent is set before the position, so x and y count from the parent. With a null parent
    /// they are world coordinates, and z is always 0.
    /// </summary>
    private static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, y);
        return gameObject;
    }

    /// <summary>
    /// None of the texture's pixels are set.
    /// </summary>
    private static Sprite Blank(int width, int height, float pixelsPerUnit)
    {
        return Sprite.Create(new Texture2D(width, height), pixelsPerUnit);
    }

    private static SpriteRenderer AddSprite(GameObject gameObject, Sprite sprite)
    {
        SpriteRenderer renderer = gameObject.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite;
        return renderer;
    }

    /// <summary>
    /// Every clip in one list gets the same length.
    /// </summary>
    private static List<AudioClip> Clips(float length, params string[] names)
    {
        List<AudioClip> clips = new List<AudioClip>();
        foreach (string name in names)
        {
            clips.Add(new AudioClip(name, length));
        }
        return clips;
    }

    /// <summary>
    /// Each source gets its own child object, whose name the stub's sound log line prints.
    /// </summary>
    private static AudioSource Source(GameObject sounds, string name)
    {
        return Make(name, sounds.transform, 0, 0).AddComponent<AudioSource>();
    }
}
