/*
 * Exercises Level1 play through the Game and Host helpers. Every fact starts from Game.Start or
 * Game.Level1, most tap to start with Game.Play, and many call EnemyManager.Pouse. Facts then set
 * Fish.score, PlayerPrefs or positions directly and advance time with Host.Wait or Engine.Frame.
 * The asserts read transforms, Animator floats, labels, Time.timeScale and GameManager's enemy
 * speed, so they pin numbers such as lane limits, growth sizes and speed caps.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level1's start, the fish, formations, consumables, death and the help panels.</summary>
public class PlayTests
{
    /// <summary>
    /// Returns the first of the four lane positions that has no child of the formation within 0.1
    /// on x, the free lane the fish can pass through. Children at -1.5, -0.5 and 1.5 give 0.5. A
    /// formation with no free lane makes First throw.
    /// </summary>
    static float GapX(GameObject formation)
    {
        return new[] { -1.5f, -0.5f, 0.5f, 1.5f }.First(x => formation.transform.Cast<Transform>().All(p => Math.Abs(p.position.x - x) > 0.1f));
    }

    [Fact]
    public void FirstTapCountsDownThenFishAndEnemiesGoAndRecordingStarts()
    {
        Game.Start();
        // Record set to 1 before the level loads makes Everyplay record once play starts.
        PlayerPrefs.SetInt("Record", 1);
        Host.Run("level 1");
        Host.Wait(0.5f);
        Assert.NotNull(Engine.Find("Instruction"));
        Assert.Null(Engine.Find("StartCounter"));
        // The first tap hides the instruction and starts the counter at 3. Each half second it
        // then shows 2, 1 and GO, and it disappears after GO.
        Host.Tap(100, 400);
        Engine.Frame();
        Assert.Null(Engine.Find("Instruction"));
        Assert.Equal("3", Game.Text("StartCounter"));
        foreach (string count in new[] { "2", "1", "GO" })
        {
            Host.Wait(0.5f);
            Assert.Equal(count, Game.Text("StartCounter"));
        }
        Host.Wait(0.5f);
        Assert.Null(Engine.Find("StartCounter"));
        Assert.True(Everyplay.SharedInstance.IsRecording());
        Assert.True(GameManager.Started);
        // The first formation appears about 1.1 seconds after the countdown and is below z 11 a
        // second later, while the fish stays at or behind z -3.
        Host.Wait(1.1f);
        Assert.Single(Game.Formations);
        Host.Wait(1f);
        Assert.True(Game.Formations[0].transform.position.z < 11f);
        Assert.True(Game.Fish.position.z <= -3f);
    }

    [Fact]
    public void TapSwimsThatWayWithABurstTheGroundScrollsAndTheFishSinksBack()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        Vector3 ground = Engine.Find("Ground1").transform.position;
        // A tap at x 100 is on the left: the fish swims toward negative x and forward in z, while
        // Ground1 scrolls back in z only.
        Host.Tap(100, 400);
        Host.Wait(0.1f);
        Assert.True(Game.Fish.position.x < -0.2f);
        Assert.True(Game.Fish.position.z > -2.8f);
        Assert.True(Engine.Find("Ground1").transform.position.z < ground.z - 0.2f);
        Assert.Equal(ground.x, Engine.Find("Ground1").transform.position.x, 3);
        // Two right taps 0.6 seconds apart carry the fish past x 0.3. Three quiet seconds later it
        // has sunk back to z -3.
        Host.Tap(400, 400);
        Host.Wait(0.6f);
        Host.Tap(400, 400);
        Host.Wait(0.3f);
        Assert.True(Game.Fish.position.x > 0.3f);
        Host.Wait(3f);
        Assert.Equal(-3f, Game.Fish.position.z, 3);
    }

    [Fact]
    public void SameSideDoubleTapDashesOtherSideTapHopsAndTheLaneHoldsTheFish()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        Animator anim = Game.Fish.GetComponent<Animator>();
        Host.Tap(100, 400);
        // iDirection and fSpeed are read right after each tap to capture that tap's impulse.
        float single = anim.GetFloat("iDirection"), burst = anim.GetFloat("fSpeed");
        Host.Wait(0.1f);
        Host.Tap(100, 400);
        float dash = anim.GetFloat("iDirection"), dashBurst = anim.GetFloat("fSpeed");
        Host.Wait(0.5f);
        Host.Tap(100, 400);
        Host.Wait(0.1f);
        Host.Tap(400, 400);
        float hop = anim.GetFloat("iDirection"), hopBurst = anim.GetFloat("fSpeed");
        // A second same-side tap within 0.1 seconds dashes: with single = -1, dash must be below
        // -1.4. A tap toward the other side hops, between 0.1 and 0.4 of the single tap's size.
        // Its burst is above the dash's, and the dash's burst is below the single tap's.
        Assert.True(dash < single * 1.4f && single < 0f);
        Assert.InRange(hop, 0.1f, -single * 0.4f);
        Assert.True(dashBurst < burst && hopBurst > dashBurst);

        // Twelve right taps must never push the fish past x 1.85 or z 2, and it ends pressed at
        // exactly 1.85.
        for (int i = 0; i < 12; i++)
        {
            Host.Tap(400, 400);
            Host.Wait(0.3f);
            Assert.True(Game.Fish.position.x <= 1.85f && Game.Fish.position.z <= 2f);
        }
        Assert.Equal(1.85f, Game.Fish.position.x, 3);
    }

    [Fact]
    public void TimeScaleRisesWithScoreAndLowFpsRaisesTheBurst()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        // Score 20 gives time scale 1.1 and score 100 gives 1.2, each reached within 2.6 seconds.
        Fish.score = 20;
        Host.Wait(2.6f);
        Assert.Equal(1.1f, Time.timeScale, 3);
        Fish.score = 100;
        Host.Wait(2.6f);
        Assert.Equal(1.2f, Time.timeScale, 3);

        Host.Tap(100, 400);
        float burst = Game.Fish.GetComponent<Animator>().GetFloat("fSpeed");
        // At 10 frames per second the same tap must yield a larger fSpeed than the one read
        // before.
        Application.targetFrameRate = 10;
        Host.Wait(2.5f);
        Host.Tap(100, 400);
        Assert.True(Game.Fish.GetComponent<Animator>().GetFloat("fSpeed") > burst);
    }

    [Fact]
    public void FormationMovesDownAtTheEnemySpeedScoresWhenPassedAndLeaves()
    {
        Game.Level1();
        Game.Play();
        Host.Wait(1.1f);
        GameObject first = Game.Formations.Single();
        // The first formation must be a side-3 type or Center0 or Center1.
        Assert.Matches("^(Left3|Right3|Center[01])", first.name);
        // The fish is put in the free lane at z -3 so that the formation passes it.
        Game.Fish.position = new Vector3(GapX(first), 0, -3);
        float z = first.transform.position.z;
        Host.Wait(1f);
        // The formation moves 2.82 units a second, checked to one decimal.
        Assert.Equal(z - 2.82f, first.transform.position.z, 1);
        // After passing the fish, the formation has scored a point and a second formation has
        // come. 0.7 seconds later the first is gone, and the speed then reads 2.822.
        Host.Wait(4.3f);
        Assert.Equal(1, Fish.score);
        Assert.Equal("1", Game.Text("Score"));
        Assert.Equal(2, Game.Formations.Length);
        Host.Wait(0.7f);
        Assert.DoesNotContain(first, Game.Formations);
        Assert.Equal(2.822f, GameManager.EnemySpeed(), 4);
    }

    [Fact]
    public void EnemySpeedRisesPerPointUpToFourAndRelaxesAt300()
    {
        Game.Level1();
        Game.Play();
        Host.Wait(1f);
        // 700 increases reach the cap of 4, and the formation then moves 4 units a second.
        for (int i = 0; i < 700; i++) GameManager.SetNewEnemySpeed();
        Assert.Equal(4f, GameManager.EnemySpeed(), 2);
        GameObject formation = Game.Formations.Single();
        float z = formation.transform.position.z;
        Host.Wait(1f);
        Assert.Equal(z - 4f, formation.transform.position.z, 1);

        // The formation is placed on the fish's z with the fish in the free lane, so it passes on
        // the next frame. That takes the score from 299 to 300, where the speed relaxes to 3.
        Fish.score = 299;
        Game.Fish.position = new Vector3(GapX(formation), 0, -3);
        formation.transform.position = new Vector3(0, 0, -3);
        Engine.Frame();
        Assert.Equal(300, Fish.score);
        Assert.Equal(3f, GameManager.EnemySpeed(), 3);
    }

    [Fact]
    public void FormationTypesNeverRepeatAndPlaceBySide()
    {
        Game.Level1();
        // Spawning is driven by hand: each EnemyManager.Init plus a 1.05 second wait adds one
        // formation, 12 at score 10 and then 12 at score 11.
        EnemyManager.Pouse();
        for (int round = 0; round < 2; round++)
        {
            Fish.score = round == 0 ? 10 : 11;
            for (int i = 0; i < 12; i++)
            {
                EnemyManager.Init();
                Host.Wait(1.05f);
            }
        }
        GameObject[] all = Game.Formations;
        Assert.Equal(24, all.Length);
        // No two formations in a row share their first four letters, so a type never follows
        // itself.
        for (int i = 1; i < all.Length; i++) Assert.NotEqual(all[i - 1].name.Substring(0, 4), all[i].name.Substring(0, 4));
        // Instantiated names end in "(Clone)", which is 7 characters, so this checks that the base
        // name ends in 3: "Right3(Clone)" gives "Right" + "3" == "Right3". At score 10 every side
        // formation is a 3 type placed at z 12.
        foreach (GameObject f in all.Take(12).Where(f => !f.name.StartsWith("Center")))
            Assert.Equal((f.name.Substring(0, f.name.Length - 8) + "3", 12f), (f.name.Substring(0, f.name.Length - 7), f.transform.position.z));
        // At score 11, Center and 3 types still start at z 12 and other side types at z 10, and at
        // least one of those must appear.
        foreach (GameObject f in all.Skip(12))
            Assert.Equal(f.name.StartsWith("Center") || f.name.Contains("3(") ? 12f : 10f, f.transform.position.z);
        Assert.Contains(all.Skip(12), f => f.transform.position.z == 10f);
    }

    [Fact]
    public void ResumedRunUnlocksAtOnceGoldAddsACoinAndFoodMovesDownTheLane()
    {
        Game.Start();
        // SaveMe holds a resumed score, so the level opens at 40.
        PlayerPrefs.SetInt("SaveMe", 40);
        Host.Run("level 1");
        Engine.Frame();
        Assert.Equal(40, Fish.score);
        for (int i = 0; i < 10; i++)
            Assert.Equal(i < 7, Engine.Objects.First(o => o.name.EndsWith(i.ToString()) && o.transform.parent?.name == "Consumables").activeSelf);
        Assert.NotNull(Engine.Find("BurnFat"));
        Assert.Null(Engine.Find("Gold"));
        // Gold appears only once the score reaches 50; touching it adds one coin and removes it.
        Fish.score = 50;
        Engine.Frame();
        Assert.NotNull(Engine.Find("Gold"));
        Game.Touch("Gold");
        Assert.Equal(1, GameBillingManager.gAmount);
        Assert.Null(Engine.Find("Gold"));
        Host.Wait(2.2f);
        Vector3 food = Engine.Find("Food0").transform.position;
        Host.Wait(0.5f);
        // Food0 moves 1 to 2.2 units down z in half a second while its x stays the same.
        Assert.InRange(food.z - Engine.Find("Food0").transform.position.z, 1f, 2.2f);
        Assert.Equal(food.x, Engine.Find("Food0").transform.position.x, 3);
    }

    [Fact]
    public void UnlocksComeOnlyAtExactScores()
    {
        Game.Level1();
        // Jumping from 4 to 6 skips 5, so Food0 never unlocks. Score 10 unlocks Food2 and
        // BlackPill3 but not BurnFat, which comes at 15.
        Fish.score = 4;
        Engine.Frame();
        Fish.score = 6;
        Engine.Frame();
        Assert.Null(Engine.Find("Food0"));
        Fish.score = 10;
        Engine.Frame();
        Assert.NotNull(Engine.Find("Food2"));
        Assert.NotNull(Engine.Find("BlackPill3"));
        Assert.Null(Engine.Find("BurnFat"));
        Fish.score = 15;
        Engine.Frame();
        Assert.NotNull(Engine.Find("BurnFat"));
    }

    [Fact]
    public void FoodGrowsTheFishInThreeStepsItShrinksOverTimeAndBurnFatShrinksItFully()
    {
        Game.Level1();
        global::Fish.Init();
        // Sizes after each touch are 1.0, 1.2, 1.4 and 1.4 again, so growth stops at 1.4. Each
        // eaten food goes back to z 10 or beyond.
        foreach (float size in new[] { 1.0f, 1.2f, 1.4f, 1.4f })
        {
            Game.Touch("Food0");
            Assert.Equal(size, Game.Fish.localScale.x, 3);
            Assert.True(Engine.Find("Food0").transform.position.z >= 10f);
        }
        // Without food the fish loses one step after 5.1 seconds, from 1.4 to 1.2, and another 2.5
        // seconds later, to 1.0.
        Host.Wait(5.1f);
        Assert.Equal(1.2f, Game.Fish.localScale.x, 3);
        Host.Wait(2.5f);
        Assert.Equal(1.0f, Game.Fish.localScale.x, 3);
        Game.Touch("Food0");
        Game.Touch("Food0");
        // After two more foods and BurnFat the fish is 1.2 at 0.6 seconds and 0.8 a second later,
        // below its unfed size of 1.0.
        Game.Touch("BurnFat");
        Host.Wait(0.6f);
        Assert.Equal(1.2f, Game.Fish.localScale.x, 3);
        Host.Wait(1f);
        Assert.Equal(0.8f, Game.Fish.localScale.x, 3);
    }

    [Fact]
    public void BlackPillSpikesKillAnEnemyForAPointThenDrop()
    {
        Game.Level1();
        global::Fish.Init();
        EnemyManager.Pouse();
        EnemyManager.Init();
        Host.Wait(1.05f);
        // The pill grows spikes and swaps the fish material to FishBlack.
        Game.Touch("BlackPill3");
        Assert.NotNull(Engine.Find("Spikes"));
        Assert.Equal("FishBlack", Game.Get<SkinnedMeshRenderer>("Fish").material.name);
        GameObject formation = Game.Formations.Single();
        Transform piranha = formation.transform.Cast<Transform>().First();
        // Offsetting the formation by the piranha's local position places that piranha on the
        // fish. With spikes on, the piranha dies instead of the fish, scoring one point and a
        // OnePoint pop-up.
        formation.transform.position = Game.Fish.position - piranha.localPosition;
        Engine.Frame();
        Assert.False(piranha.gameObject.activeSelf);
        Assert.True(Game.Fish.gameObject.activeSelf);
        Assert.Equal("1", Game.Text("Score"));
        Assert.NotNull(Engine.Find("OnePoint(Clone)"));
        // About a second later the spikes drop, and the material and collider radius return to
        // FishOrange and 0.25.
        Host.Wait(1.05f);
        Assert.Null(Engine.Find("Spikes"));
        Assert.Equal("FishOrange", Game.Get<SkinnedMeshRenderer>("Fish").material.name);
        Assert.Equal(0.25f, Game.Get<SphereCollider>("Fish").radius);
    }

    [Fact]
    public void EatenFishBleedsFogTurnsRedRecordingStopsAndSaveMeComes()
    {
        Game.Start();
        PlayerPrefs.SetInt("Record", 1);
        Host.Run("level 1");
        Game.Play();
        Assert.True(Everyplay.SharedInstance.IsRecording());
        // Placed at x 0, z -3 and left alone for 6.5 seconds, the fish is eaten and goes inactive.
        Game.Fish.position = new Vector3(0, 0, -3);
        Host.Wait(6.5f);
        Assert.False(Game.Fish.gameObject.activeSelf);
        Assert.True(global::Fish.killed);
        Assert.NotNull(Engine.Find("Blood(Clone)"));
        Assert.Contains(Game.Formations.SelectMany(f => f.transform.Cast<Transform>()), p => p.GetComponent<Animator>().GetBool("Eat"));
        // A red component above 0.05 shows the fog has turned red.
        Assert.True(Camera.main.backgroundColor.r > 0.05f);
        Assert.Equal(0, Fish.score);
        // 1.1 seconds later recording has stopped, and the SaveMe offer is on screen with its coin
        // count.
        Host.Wait(1.1f);
        Assert.False(Everyplay.SharedInstance.IsRecording());
        Assert.Equal(Vector3.zero, Engine.Find("SaveMe").transform.position);
        Assert.NotNull(Engine.Find("GoldCount"));
    }

    [Fact]
    public void HelpPanelsPauseTheGameOnceATapClosesThem()
    {
        Game.Level1(helpSeen: false);
        Game.Play();
        EnemyManager.Pouse();
        // Scores 1, 5 and 15 each bring one help panel. The panel stops time at scale 0, sits at y
        // -170 and shows its Info child after 1.5 seconds. A tap restores scale 1 and sends the
        // panel off to 1490.
        foreach ((int score, string panel) in new[] { (1, "BlackHelp"), (5, "FoodHelp"), (15, "GreenHelp") })
        {
            Fish.score = score;
            Host.Wait(1.1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(-170f, Engine.Find(panel).transform.localPosition.y, 1);
            Host.Wait(1.5f);
            Assert.True(Engine.Find(panel).transform.FindChild("Info").gameObject.activeSelf);
            Host.Tap(100, 400);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1490f, Engine.Find(panel).transform.localPosition.y, 1);
        }
        // Seen panels are saved, so in a new run score 1 no longer pauses the game.
        Assert.Equal(1, PlayerPrefs.GetInt("FoodHelp"));
        Host.Run("level 1");
        Game.Play();
        Fish.score = 1;
        Host.Wait(1.1f);
        Assert.NotEqual(0f, Time.timeScale);
    }
}
