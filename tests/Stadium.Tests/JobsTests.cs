/*
 * Each test loads a registered scene, drives it with key presses over fixed steps, and checks what
 * Program's helpers read: scores, waving counts and outfit colours. SceneRunner keeps its scene in
 * static fields, so every test starts with a load that drops the previous objects. Load sends
 * Awake, but Start only runs on the first Step. Fields set between Load and the first step are
 * therefore seen by the scripts' Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the stadium scene as the example builds it.</summary>
public class JobsTests
{
    /// <summary>
    /// Fetched again on each use instead of being kept, so after a reload it refers to the current
    /// scene's player.
    /// </summary>
    private static SoundsPlayer Sounds => SoundsPlayer.GetInstance();

    private static void KickOffWithGoalsOneIn(int goalProbability)
    {
        Play.Load("test2");
        // This runs before the first step, so the Footballers' Start already sees the new value.
        // After that, 3.1 s of play is 155 steps of 0.02 s.
        UnityEngine.Object.FindObjectsOfType<Footballers>().Single().GOAL_PROBABILITY = goalProbability;
        Play.For(3.1f);
    }

    [Fact]
    public void WaveRoundGoesFromSectorToSectorAndPenalisesAPlayerWhoMissesTheirTurn()
    {
        // One in a million keeps goals from interrupting the wave round.
        KickOffWithGoalsOneIn(1000000);
        Play.Key(KeyCode.Space, true);
        Play.Until(() => Play.InSector(1), 0.1f);

        Play.Until(() => Play.InSector(2));
        Play.Key(KeyCode.RightShift, true);
        Play.Key(KeyCode.Space, false);
        Play.Until(() => Play.InSector(3));
        Play.Key(KeyCode.RightShift, false);
        Play.For(1);
        Play.Key(KeyCode.Escape, true);
        Play.For(0.1f);
        // The three sectors that took their turn stay at 1000; sector 3 loses between 5 and 15
        // points.
        Assert.Equal(new[] { 1000, 1000, 1000 }, new[] { Play.Score(0), Play.Score(1), Play.Score(2) });
        Assert.InRange(Play.Score(3), 985, 995);
        Assert.True(Sounds.failure.isPlaying);

        // The music moves from slow to medium once the wave gets back to sector 0, a full round
        // later.
        Assert.Equal("music slow", Sounds.musicSource.clip.name);
        Play.Until(() => Play.InSector(0));
        Assert.Equal("music medium", Sounds.musicSource.clip.name);
    }

    [Fact]
    public void GoalShowsTheAnimationAndPaysTenAGoalHitBeforeTheNextCountdown()
    {
        // With a probability of one in one, the first chance is a goal.
        KickOffWithGoalsOneIn(1);
        Play.Until(() => Play.Stadium.goalAnim.enabled, 3);
        Play.For(0.1f);
        // While the goal animation runs, every supporter in every stand waves.
        Assert.All(Play.Stadium.sectors, s => Assert.Equal(s.supporters.Length, Program.Waving(s)));
        // Three taps, each 0.1 s down and 0.1 s up, take 0.6 s, all before Return is pressed.
        for (int tap = 0; tap < 3; tap++)
        {
            Play.Key(KeyCode.Space, true);
            Play.For(0.1f);
            Play.Key(KeyCode.Space, false);
            Play.For(0.1f);
        }
        Play.Key(KeyCode.Return, true);
        Play.Until(() => !Play.Stadium.goalAnim.enabled, 5);
        Play.For(0.1f);
        // Sector 1 gets 1030, three Space taps at ten each; sector 0 gets 1010 for its single
        // Return press.
        Assert.Equal(new[] { 1010, 1030, 1000, 1000 }, Enumerable.Range(0, 4).Select(Play.Score));
        Assert.All(Play.Stadium.sectors, s => Assert.Equal(0, Program.Waving(s)));
        Play.Key(KeyCode.Space, true);
        // Holding Space for 3.1 s after the animation neither starts a goal nor moves the wave
        // into sectors 0 or 1.
        Play.For(3.1f);
        Assert.False(Play.Stadium.goalAnim.enabled);
        Assert.False(Play.InSector(0) || Play.InSector(1));
        Play.Key(KeyCode.Return, false);
        Play.For(0.1f);
        // Return is released and pressed again, and the wave reaches sector 0 soon after.
        Play.Key(KeyCode.Return, true);
        Play.Until(() => Play.InSector(0), 0.1f);
        Play.Until(() => Play.Stadium.goalAnim.enabled, 4);
    }

    [Fact]
    public void BallStopsOnFootballersInTurnAndNeverOnTheKicker()
    {
        KickOffWithGoalsOneIn(1000000);
        Footballer[] footballers = UnityEngine.Object.FindObjectsOfType<Footballer>();
        Transform ball = UnityEngine.Object.FindObjectsOfType<Ball>().Single().transform;
        Footballer kicker = footballers[0];
        Vector3 last = ball.position;
        bool moving = true;
        int passes = 0;
        // 15 × 50 = 750 steps, or 15 s. A pass counts on the step where the ball goes from moving
        // to still, meaning it moved less than 1E-6.
        for (int step = 0; step < 15 * 50; step++)
        {
            SceneRunner.Step();
            bool still = Vector3.Distance(ball.position, last) < 1E-6f;
            if (moving && still)
            {
                Vector3 at = ball.position;
                // Footballers stand at least 3 apart, so at most one can be within 0.35 of the
                // ball on both axes. Single also fails the test if none is.
                Footballer receiver = footballers.Single(f =>
                    Math.Abs(f.transform.position.x - at.x) < 0.35f && Math.Abs(f.transform.position.y - at.y) < 0.35f);
                Assert.NotSame(kicker, receiver);
                kicker = receiver;
                passes++;
            }
            moving = !still;
            last = ball.position;
        }
        Assert.True(passes >= 3);
    }

    [Fact]
    public void StandsAreFilledAlongEachRowWithRecolouredSupporters()
    {
        Play.Load("test2");
        foreach (SectorFiller filler in UnityEngine.Object.FindObjectsOfType<SectorFiller>())
        {
            // Set before the first step, so each filler's Start sees it and leaves no seat empty.
            filler.emptySeatChance = 0;
        }
        SceneRunner.Step();
        foreach (SpriteRenderer row in UnityEngine.Object.FindObjectsOfType<SectorFiller>().SelectMany(f => f.mockRows))
        {
            Assert.False(row.enabled);
            float[] seats = row.GetComponentsInChildren<Supporter>().Select(s => s.transform.localPosition.x).ToArray();
            Assert.Equal(5, seats.Length);
            Assert.InRange(seats[0], -1.82f, -1.68f);
            Assert.All(seats.Zip(seats.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.77f, 1.03f));
        }
        Supporter[] supporters = UnityEngine.Object.FindObjectsOfType<Supporter>();
        Assert.All(supporters, s => Assert.Contains(Program.Outfit(s), Play.Outfits));
        // The list contains the first outfit on top of the check that every outfit is a known one.
        Assert.Contains(supporters, s => Program.Outfit(s).Equals(Play.Outfits[0]));
    }

    [Fact]
    public void SupportersWaveUnderTheMarkerAndWhenTheirPlayerPressesOutOfTurn()
    {
        KickOffWithGoalsOneIn(1000000);
        Play.Key(KeyCode.Space, true);
        Play.For(0.5f);
        Sector stand = Play.Stadium.sectors[1];
        float marker = Play.Stadium.transform.position.x;
        // Each supporter waves exactly when it is within 0.4 of the wave object's x.
        Assert.All(stand.supporters, s => Assert.Equal(Math.Abs(s.transform.position.x - marker) < 0.4f,
            s.GetComponent<Animator>().GetBool("waving")));
        Assert.InRange(Program.Waving(stand), 1, 6);
        Play.Until(() => Play.InSector(2));
        Play.Key(KeyCode.Space, false);
        Play.For(0.1f);
        Assert.Equal(0, Program.Waving(stand));

        // Sector 0's player presses Return out of turn: all of sector 0 waves while it is held,
        // then stops, and the score drops by 5 to 15.
        Play.Key(KeyCode.Return, true);
        Play.For(0.1f);
        Assert.Equal(Play.Stadium.sectors[0].supporters.Length, Program.Waving(Play.Stadium.sectors[0]));
        Play.For(1);
        Play.Key(KeyCode.Return, false);
        Play.For(0.1f);
        Assert.Equal(0, Program.Waving(Play.Stadium.sectors[0]));
        Assert.InRange(Play.Score(0), 985, 995);
    }

    [Fact]
    public void F5ReloadsTheStadiumAtItsStart()
    {
        KickOffWithGoalsOneIn(1000000);
        Play.Key(KeyCode.Space, true);
        Play.Key(KeyCode.Escape, true);
        Play.For(1);
        Play.Key(KeyCode.Escape, false);
        Play.Key(KeyCode.Space, false);
        Play.For(0.1f);
        Assert.NotEqual(1000, Play.Score(3));
        StadiumCollider before = Play.Stadium;

        // A reload swaps in a new StadiumCollider and resets all four scores to 1000.
        Play.Key(KeyCode.F5, true);
        Play.For(0.1f);
        Play.Key(KeyCode.F5, false);
        Assert.NotSame(before, Play.Stadium);
        Assert.Equal(new[] { 1000, 1000, 1000, 1000 }, Enumerable.Range(0, 4).Select(Play.Score));
        // Right after the reload, holding Space for 1 s does not carry the wave into sector 1. It
        // gets there only after a release, a 2.1 s wait and a fresh press.
        Play.Key(KeyCode.Space, true);
        Play.For(1);
        Assert.False(Play.InSector(1));
        Play.Key(KeyCode.Space, false);
        Play.For(2.1f);
        Play.Key(KeyCode.Space, true);
        Play.Until(() => Play.InSector(1), 0.1f);
    }

    [Fact]
    public void SupporterTestSceneSpawnsOneRecolouredSupporterUnderItself()
    {
        Play.Load("supporter");
        Play.For(0.1f);
        Supporter supporter = UnityEngine.Object.FindObjectsOfType<Supporter>().Single();
        Assert.Equal("SupporterTest", supporter.transform.parent.gameObject.name);
        // The outfit must be one of the first two entries of Play.Outfits.
        Assert.Contains(Program.Outfit(supporter), Play.Outfits.Take(2));
    }
}
