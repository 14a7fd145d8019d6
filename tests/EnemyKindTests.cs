/*
 * Checks each enemy kind on its own: a test enters the action phase with quiet: true, places one
 * enemy with TestGame.Spawn, and then shoots, kills or waits. Results are read from the enemy's
 * public members, from private fields through TestGame.Field, and from the host's audio and
 * analytics output. Several checks rely on pooling, where a killed enemy comes back as the same
 * instance from Spawn.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each enemy kind does what its class says, on a quiet field.</summary>
public class EnemyKindTests
{
    private static KittyController Kitty => Game.Roots.ActionRoot.Kitty;

    [Fact]
    public void TheFirstHitBreaksACommonBlobsShieldAndEndsTheArrow()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var blob = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, 2, EnemySubtype.GreenShield);
        var skeleton = TestGame.Field<SkeletonAnimation>(blob, "skeleton");
        // The shielded subtype starts with the green_shield skin; the first hit swaps it to plain
        // green and leaves one health.
        Assert.Equal("green_shield", skeleton.initialSkinName);
        game.Shoot(0, 2).Wait(0.8f);
        Assert.False(blob.IsPooled);
        Assert.Equal(1, blob.Health);
        Assert.Equal("green", skeleton.initialSkinName);
        Assert.Contains("[audio] Audio/Sound/action/barrier_hit", game.Output);
        // The shield hit also ends the arrow, so no arrow object is left.
        Assert.Null(TestGame.Find("Arrow(Clone)"));
    }

    [Fact]
    public void AChargerStopsInRangeThenChargesTheKitty()
    {
        using var game = new TestGame().ToAction(quiet: true);
        // Killed while stopped, a pooled charger comes back out of range at its walking speed.
        var stopped = TestGame.Spawn<EnemyCharger>(EnemyType.Charger, 4, 0);
        game.Wait(0.5f);
        stopped.Kill();
        game.Wait(0.5f);
        Assert.Same(stopped, TestGame.Spawn<EnemyCharger>(EnemyType.Charger, 4, 5));
        game.Wait(0.5f);
        // The reused charger moves at the walking speed of 0.075 again, so the stopped state is
        // not carried over through the pool.
        Assert.Equal(0.075f, stopped.GetSpeed(), 4);
        stopped.Kill();

        var charger = TestGame.Spawn<EnemyCharger>(EnemyType.Charger, 4, 0);
        game.Wait(1);
        Assert.Equal(0, charger.GetSpeed());
        // A charger in range stands still for the first second: speed 0, and y still 0 to one
        // decimal.
        Assert.Equal(0, charger.transform.position.y, 1);
        game.Wait(2);
        Assert.True(charger.transform.position.y < -2);
        // Two seconds later it has charged down and to the left, toward the kitty.
        Assert.True(charger.transform.position.x < 4);
    }

    [Fact]
    public void AFlyerLandsStunnedThenHomesOnTheKitty()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var flyer = TestGame.Spawn<EnemyFlyer>(EnemyType.Flyer, 5, 0);
        game.Wait(0.3f);
        var landed = flyer.transform.position;
        game.Wait(0.7f);
        // The position at 1.0 s equals the landing spot at 0.3 s exactly, since Assert.Equal uses
        // the exact Equals and not the approximate ==.
        Assert.Equal(landed, flyer.transform.position);
        game.Wait(1);
        // After the stun it moves left and down, toward the kitty.
        Assert.True(flyer.transform.position.x < 5 && flyer.transform.position.y < 0);
    }

    [Fact]
    public void ADestroyersLaserKillsTheKittyAfterItsCharge()
    {
        using var game = new TestGame().ToAction(quiet: true);
        Game.Roots.ActionRoot.Score = 40;
        var destroyer = TestGame.Spawn<EnemyDestroyer>(EnemyType.Destroyer, 0, 5);
        game.Wait(1);
        Assert.Contains("[audio] Audio/Sound/action/destroyer_charge", game.Output);
        // The charge sound comes within the first second while the kitty lives; the attack sound
        // comes by 2.5 s, and by 3.1 s the laser has killed it.
        Assert.True(Kitty.IsAlive);
        game.Wait(1.5f);
        Assert.Contains("[audio] Audio/Sound/action/destroyer_attack", game.Output);
        game.Wait(0.6f);
        Assert.False(Kitty.IsAlive);
        // A destroyer death plays the kitty's own destroyer effect and names EnemyDestroyer in the
        // BlobKiller event.
        Assert.True(TestGame.Field<ParticleSystem>(Kitty, "destroyerDeathEffect").isPlaying);
        Assert.Contains("[devtodev] event BlobKiller value=EnemyDestroyer", game.Output);
    }

    [Fact]
    public void ABarrierMakesOtherBlobsJumpAndStopsArrows()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var barrier = TestGame.Spawn<EnemyBarrier>(EnemyType.Barrier, 0, 0);
        Assert.Contains("[audio] Audio/Sound/action/barrier_spawn", game.Output);
        var blob = TestGame.Spawn<EnemyCommon>(EnemyType.Common, 0, 1.5f, EnemySubtype.Green);
        game.Wait(1.5f);
        // A blob spawned 1.5 above the barrier ends up more than 2 below it, so it jumped over the
        // barrier.
        Assert.True(blob.transform.position.y < barrier.transform.position.y - 2);

        game.Shoot(barrier.transform.position.x, barrier.transform.position.y).Wait(0.5f);
        Assert.Equal(2, barrier.Health);
        // An arrow at the barrier takes one health (leaving 2) and is used up.
        Assert.Null(TestGame.Find("Arrow(Clone)"));
    }

    [Fact]
    public void ASplitterSpawnsItsChildrenWhereItDies()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var splitter = TestGame.Spawn<EnemySplitter>(EnemyType.Splitter, 2, 5);
        splitter.Kill();
        game.Wait(0.6f);
        var children = Game.Roots.ActionRoot.SpawnManager.EnemyList.OfType<EnemyCommon>().ToList();
        Assert.NotEmpty(children);
        // The children come out around the splitter's x of 2: every one lies within 1.1 of it.
        Assert.All(children, c => Assert.InRange(c.transform.position.x, 0.9f, 3.1f));
    }

    [Fact]
    public void AColaBallGivesColaWhenKilled()
    {
        using var game = new TestGame().ToAction(quiet: true);
        var ball = TestGame.Spawn<EnemyKittyColaBall>(EnemyType.KittyColaBall, 0, 0);
        game.Shoot(0, 0).Wait(0.8f);
        Assert.True(ball.IsPooled);
        // Shooting the ball gives one cola and updates the counter sprite to cola_count_1.
        Assert.Equal(1, Game.Settings.ColaAmount);
        Assert.Equal("cola_count_1", TestGame.Find<Image>("colaCountImage").sprite.name);
        Assert.Contains("[devtodev] event KittyColaEarned", game.Output);
    }
}
