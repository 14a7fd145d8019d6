/*
 * Plays the action phase through the TestGame host: Run feeds it pointer presses and releases at
 * screen points or clicks on objects by name, Wait advances game time, and Output collects the log
 * lines that audio, ads and analytics write. Every test builds its own game in a using block, so
 * the static Game state is set up fresh each time. Tests that place their own enemies with
 * TestGame.Spawn pass quiet: true, while the wave test omits it and lets waves spawn by
 * themselves. Assertions then read the scene through Game's roots and through objects found by
 * name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The action phase, played through the host as a player would.</summary>
public class ActionTests
{
    /// <summary>
    /// Reads through Game.Roots.ActionRoot on every use, so after a restart replaces the root
    /// (checked at the end of the revive test) it returns the new kitty.
    /// </summary>
    private static KittyController Kitty => Game.Roots.ActionRoot.Kitty;

    /// <summary>
    /// Counts objects in TestGame.Active by exact name, for clone names such as "Arrow(Clone)".
    /// </summary>
    private static int Count(string name) => TestGame.Active.Count(o => o.name == name);

    [Fact]
    public void APressNocksAnArrowWithinTheConeAndAReleaseFiresItAfterTheCooldown()
    {
        using var game = new TestGame().ToAction(quiet: true);
        // The press is far to the lower left, but the bow still points 60 degrees from straight
        // up: acos(y / |bow|) turned to degrees, then rounded to whole degrees because the
        // precision is 0.
        game.Run("down " + TestGame.At(-9, -11.5f)).Wait(0.3f);
        var bow = Kitty.GetComponent<KittyAim>().GetBowDir();
        Assert.Equal(60, System.Math.Acos(bow.y / bow.magnitude) * 180 / System.Math.PI, 0);
        var arrow = TestGame.Find("Arrow(Clone)").transform;
        var nocked = arrow.position;

        game.Run("up " + TestGame.At(-9, -11.5f)).Wait(0.1f);
        // After the release the arrow has moved more than one unit left of the nocked spot and
        // also upward.
        Assert.True(arrow.position.x < nocked.x - 1 && arrow.position.y > nocked.y);
        Assert.Contains("[audio] Audio/Sound/action/bow_shoot", game.Output);
        game.Run("down 540 1500").Wait(0.2f);
        // A press during the cooldown nocks nothing new: only the arrow already fired is counted.
        Assert.Equal(1, Count("Arrow(Clone)"));
        var reload = TestGame.Find<Image>("arrowReloadImage").material;
        Assert.True(reload.GetFloat("_Slider") < 1);
        game.Run("up 540 1500").Wait(0.5f);
        // Half a second after the release the reload slider is back at exactly 1.
        Assert.Equal(1, reload.GetFloat("_Slider"));
        game.Run("down 540 1500").Wait(0.05f);
        Assert.Equal(1, Count("Arrow(Clone)"));
    }

    [Fact]
    public void AnArrowKillsABlobAndTheScoreAndBestScoreRise()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var blob = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, 0, EnemySubtype.Green);
        // Shoot aims at a world point, here the blob at the origin; 0.8 s is enough for the arrow
        // to reach it.
        game.Shoot(0, 0).Wait(0.8f);
        Assert.True(blob.IsPooled);
        Assert.NotNull(TestGame.Find("EnemyKillParticle(Clone)"));
        Assert.Contains("[audio] Audio/Sound/action/generic_blob_death", game.Output);
        var score = Game.Roots.ActionRoot.Score;
        // A single green blob gives between 10 and 20 points, and the best score and the on-screen
        // text follow it at once.
        Assert.InRange(score, 10, 20);
        Assert.Equal(score, Game.Settings.BestScore);
        Assert.Equal(score.ToString(), TestGame.Find<Text>("scoreText").text);
        game.Wait(1);
        // One second later the spent arrow and the kill particles are gone.
        Assert.Equal(0, Count("Arrow(Clone)"));
        Assert.Equal(0, Count("EnemyKillParticle(Clone)"));

        // The pooled blob comes back active, and a two-health blob survives one passing arrow.
        var red = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, 0, EnemySubtype.Red);
        // Spawning again hands back the pooled blob as the same instance, now active; a red blob
        // has two health, so one arrow leaves it at 1.
        Assert.Same(blob, red);
        Assert.False(red.IsPooled);
        game.Shoot(0, 0).Wait(0.8f);
        Assert.Equal(1, red.Health);
    }

    [Fact]
    public void OneArrowKillingALineOfBlobsShowsACombo()
    {
        using var game = new TestGame().ToAction(quiet: true);
        for (int i = 0; i < 4; i++)
        {
            // Four blobs at x 0 and y -4, -2, 0 and 2 lie on the path of an arrow shot at the
            // origin.
            TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, -4 + 2 * i, EnemySubtype.Green);
        }
        game.Shoot(0, 0).Wait(1.1f);
        Assert.Equal("4", TestGame.Find<Text>("comboCountTextField").text);
        Assert.Equal("250", TestGame.Find<Text>("comboScoreTextField").text);
        Assert.NotNull(TestGame.Find("comboText"));
        Assert.Contains("[audio] Audio/Sound/Combo/standard_combo", game.Output);
        // The combo adds 250 on top of four kills at 10 to 20 each (40 to 80), so the score lies
        // between 290 and 330.
        Assert.InRange(Game.Roots.ActionRoot.Score, 250 + 40, 250 + 80);
    }

    [Fact]
    public void WavesSpawnAndBlocksMoveOnWithAWarningAndANewBackground()
    {
        using var game = new TestGame().ToAction();
        // Immortality keeps the kitty alive for the 33 seconds of waves.
        Game.Roots.ActionRoot.DebugSettings.IsImmortal = true;
        game.Wait(3);
        Assert.NotEmpty(Game.Roots.ActionRoot.SpawnManager.EnemyList);
        Assert.Equal(1, Game.Roots.ActionRoot.SpawnManager.CurrentBlockIndex);
        Assert.NotNull(TestGame.Find("Forest(Clone)"));
        // Thirty more seconds move the spawner from block 1 to block 2, which plays the
        // next-battle sound and swaps the forest background for the village.
        game.Wait(30);
        Assert.Equal(2, Game.Roots.ActionRoot.SpawnManager.CurrentBlockIndex);
        Assert.Contains("[audio] Audio/Sound/messages/next_battle", game.Output);
        Assert.NotNull(TestGame.Find("Village(Clone)"));
    }

    [Fact]
    public void EnemiesSlowNearTheKittyAndHurtItOnContactUntilItDies()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var blob = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 3, -4, EnemySubtype.Green);
        game.Wait(0.1f);
        // Expected speed worked out as in the code under test: 1.2 / 3 * 2 = 0.8, kept unless
        // MIN_SPEED is larger, times 0.075, so 0.06 when MIN_SPEED is below 0.8; compared to four
        // decimals.
        Assert.Equal(System.Math.Max(1.2f / 3 * 2, EnemyData.MIN_SPEED) * 0.075f, blob.GetSpeed(), 4);
        Game.Roots.ActionRoot.Score = 40;
        // Drains the output so the death's audio and analytics lines are checked on their own; the
        // score of 40 shows up later as the last score.
        game.TakeOutput();
        blob.transform.position = Kitty.transform.position;
        game.Wait(0.1f);
        // Putting the blob on the kitty's position kills it within 0.1 s.
        Assert.False(Kitty.IsAlive);
        Assert.Contains("[audio] Audio/Music/defeat", game.Output);
        Assert.Contains("[devtodev] event WaveKiller value=", game.Output);
        Assert.Contains("[devtodev] event BlockKiller value=1", game.Output);
        Assert.Contains("[devtodev] event BlobKiller value=EnemyCommon", game.Output);
        game.Wait(1.3f);
        Assert.True(TestGame.Find<Image>("gameOverFade").color.a > 0.3f);
        Assert.NotNull(TestGame.Popup<RevivePopup>());
        Assert.Equal("40", TestGame.Find<Text>("lastScoreText").text);
        // The defeat screen's skeleton uses the "forest" skin, the same background the first block
        // shows.
        Assert.Equal("forest", TestGame.Find<Spine.Unity.SkeletonGraphic>("animation").Skeleton.SkinName);
    }

    [Fact]
    public void ReviveForAVideoClearsTheFieldAndPlayGoesOn()
    {
        using var game = new TestGame().ToAction(quiet: true);
        Game.Roots.ActionRoot.Score = 40;
        var killer = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, -12, EnemySubtype.Green);
        // A blob at y -12 reaches the kitty and kills it within 1.5 s, which opens the revive
        // popup.
        game.Wait(1.5f);
        game.Run("click reviveButton").Wait(0.1f);
        Assert.Contains("[ads] rewardedVideo watched", game.Output);
        Assert.Null(TestGame.Popup<RevivePopup>());
        Assert.True(killer.IsPooled);
        Assert.True(Kitty.IsAlive);
        Assert.Contains("[audio] Audio/Sound/action/revive", game.Output);
        // Reviving clears the field (the killer goes back to the pool) and counts one revive for
        // this session.
        Assert.Equal(1, Kitty.GetRevivesAmountForThisSession());

        TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, -12, EnemySubtype.Green);
        game.Wait(2.5f);
        // After a second death the revive button is hidden (alpha 0) and only restart is offered.
        Assert.Equal(0, TestGame.Find<CanvasGroup>("reviveButton").alpha);
        Assert.Equal(1, TestGame.Find<CanvasGroup>("restartButton").alpha);
        var root = Game.Roots.ActionRoot;
        game.Run("click restartButton").Wait(1);
        Assert.Null(TestGame.Popup<RevivePopup>());
        // A restart builds a new ActionRoot and stays in the Action state.
        Assert.NotSame(root, Game.Roots.ActionRoot);
        Assert.Equal(GameState.Action, Game.StateManager.CurrentState);
    }

    [Fact]
    public void TheSpecialAttackKillsEveryEnemyAndShakesTheCameraOrOffersColaWithoutIt()
    {
        using var game = new TestGame().ToAction(quiet: true);
        Game.Settings.ColaAmount = 1;
        Game.Roots.ActionRoot.ActionUI.EnableUltimateButton();
        // Three red blobs, two health each, at x -4, 0 and 4 and y 6.
        var blobs = Enumerable.Range(0, 3).Select(i => TestGame.Spawn<EnemyCommon>(EnemyType.Common, -4 + 4 * i, 6, EnemySubtype.Red)).ToList();
        var cameraPosition = Camera.main.transform.position;
        game.Run("click ultimateButton").Wait(0.85f);
        Assert.Equal(0, Game.Settings.ColaAmount);
        Assert.Contains("[audio] Audio/Sound/Knight_VO/Attack", game.Output);
        // The special attack spends the one cola and pools every blob despite their two health; it
        // shows no combo and empties the combo count text.
        Assert.All(blobs, b => Assert.True(b.IsPooled));
        Assert.Null(TestGame.Find("comboText"));
        Assert.Equal("", TestGame.Find<Text>("comboCountTextField").text);
        Assert.False(TestGame.Find<Button>("ultimateButton").interactable);
        // Assert.Equal and NotEqual on Vector3 go through Equals, which compares exactly, so any
        // shake at all makes the camera differ; one second later it is back on the same point.
        Assert.NotEqual(cameraPosition, Camera.main.transform.position);
        game.Wait(1);
        Assert.Equal(cameraPosition, Camera.main.transform.position);

        game.Wait(12);
        // Twelve seconds later the button works again; with no cola left a click opens the
        // get-cola popup and freezes the common time layer.
        Assert.True(TestGame.Find<Button>("ultimateButton").interactable);
        game.Run("click ultimateButton").Wait(0.5f);
        Assert.NotNull(TestGame.Popup<GetColaPopup>());
        Assert.Equal(0, Game.TimeScale.GetScale(TimeScaleLayer.Common));
        game.Run("click CloseSelf").Wait(0.1f);
        // Closing that popup leads to the resume countdown rather than straight back into play.
        Assert.NotNull(TestGame.Popup<ResumePopup>());
    }

    [Fact]
    public void PauseStopsTheGameAndClosingCountsDownThenResumes()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var blob = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, 10, EnemySubtype.Green);
        game.Run("click pauseButton").Wait(0.5f);
        Assert.NotNull(TestGame.Popup<PausePopup>());
        var y = blob.transform.position.y;
        game.Wait(1);
        // While paused the blob does not move at all.
        Assert.Equal(y, blob.transform.position.y);

        game.Run("click CloseSelf").Wait(0.1f);
        Assert.Equal("3", TestGame.Find<Text>("text").text);
        game.Wait(1.5f);
        // The countdown shows 3, then 2 after 1.5 s; 2.5 s later the popup is gone, the common
        // scale is 1 again and the blob has moved down.
        Assert.Equal("2", TestGame.Find<Text>("text").text);
        game.Wait(2.5f);
        Assert.Null(TestGame.Popup<ResumePopup>());
        Assert.Equal(1, Game.TimeScale.GetScale(TimeScaleLayer.Common));
        Assert.True(blob.transform.position.y < y);
    }

    [Fact]
    public void TheTutorialStopsEnemiesUntilEachStepIsPlayedAndBringsTheButtonsBack()
    {
        using var game = new TestGame().ToAction(tutorial: true);
        Assert.Null(TestGame.Find("pauseButton"));
        Assert.Null(TestGame.Find("ultimateButton"));
        game.Wait(8);
        // Eight seconds in, the tutorial holds the enemy layer at scale 0 and shows its
        // how-to-kill step until the action button is clicked.
        Assert.Equal(0, Game.TimeScale.GetScale(TimeScaleLayer.Enemy));
        Assert.NotNull(TestGame.Find("HowToKillContent(Clone)"));
        game.Run("click actionButton").Wait(2);
        Assert.Equal(1, Game.TimeScale.GetScale(TimeScaleLayer.Enemy));
        Assert.True(Game.Roots.ActionRoot.Score > 0);

        // Clicks through the tutorial one second at a time until an object named ultymateButton is
        // active, giving up after 60 steps.
        for (int i = 0; i < 60 && TestGame.Find("ultymateButton") == null; i++)
        {
            game.Run("click actionButton").Wait(1);
        }
        game.Run("click ultymateButton").Wait(2);
        Assert.NotNull(TestGame.Find("pauseButton"));
        Assert.NotNull(TestGame.Find("ultimateButton"));
        // Finishing the tutorial brings back the pause and ultimate buttons and logs a finished
        // step.
        Assert.Contains("[devtodev] event TutorStepFinished", game.Output);
    }

    [Fact]
    public void MusicFollowsTheStateAndSoundsFollowTheSettings()
    {
        using var game = new TestGame().ToMenu();
        Assert.Contains("[audio] Audio/Music/menu/loop", game.TakeOutput());
        Game.Settings.SoundEnabled = false;
        game.ToAction(quiet: true);
        Assert.Contains("[audio] Audio/Music/action/loop", game.TakeOutput());
        game.Shoot(0, 0).Wait(0.1f);
        // With sound off the action music still plays, but the bow shot writes no bow_shoot line.
        Assert.DoesNotContain("bow_shoot", game.TakeOutput());
        Game.Settings.MusicEnabled = false;
        Kitty.Kill();
        // With music off too, the kitty's death writes no audio line at all, defeat music
        // included.
        Assert.DoesNotContain("[audio]", game.TakeOutput());
    }
}
