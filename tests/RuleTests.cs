/*
 * Tests the rules beneath the game, one class at a time: promotion, rate-us, combo sounds, the
 * spawner, kitty health, the cola ball, timers, signals, the popup manager and the state manager.
 * Most tests start a TestGame for the static Game state and then call the class directly, setting
 * private fields with Set and calling a private method by reflection where the rule sits there.
 * The timer and signal tests build their objects by hand and advance them with explicit Update
 * calls, and the Ear component gives them a Unity object to deactivate and destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules the game rests on, each through its own classes.</summary>
public class RuleTests
{
    [Fact]
    public void AdPromotionWaitsForASecondLaunchFewerThanFiveColasAndAdsThenComesOnceUntilReset()
    {
        using var game = new TestGame();
        var promotion = new AdPromotionController();
        // The promotion waits on four conditions in turn: first launch, five colas, no ads. With 0
        // colas and ads on it is allowed once, then refused until Reset.
        Assert.False(promotion.IsOkayToShowADsProm());
        Game.Settings.IsFirstLaunch = false;
        Game.Settings.ColaAmount = 5;
        Assert.False(promotion.IsOkayToShowADsProm());
        Game.Settings.ColaAmount = 0;
        Game.AdsManager.AdsAvailable = false;
        Assert.False(promotion.IsOkayToShowADsProm());
        Game.AdsManager.AdsAvailable = true;
        Assert.True(promotion.IsOkayToShowADsProm());
        Assert.False(promotion.IsOkayToShowADsProm());
        promotion.Reset();
        Assert.True(promotion.IsOkayToShowADsProm());
    }

    [Fact]
    public void RateUsComesEveryEightSessionsOnceASessionAtMostThreeTimes()
    {
        using var game = new TestGame().ToMenu();
        var rateUs = Game.SpecificManagers.RateUsController;
        // Offer sets the sessions played, clears the shown-this-session flag unless told not to,
        // fires the rate-us event and returns how many requests have been made.
        int Offer(int sessions, bool newSession = true)
        {
            Game.Settings.SessionsPlayed = sessions;
            if (newSession)
            {
                rateUs.wasShownOnThisSession = false;
            }
            Game.Events.TimeForRateUsPopup.Invoke();
            return Game.Settings.RateUsRequestsCount;
        }
        // Seven sessions give none; 8 gives the first; 16 in the same session is refused; 15 is
        // not a multiple of eight; 16 in a new session gives the second.
        Assert.Equal(0, Offer(7));
        Assert.Equal(1, Offer(8));
        Assert.NotNull(TestGame.Popup<RateUsPopup>());
        Assert.Equal(1, Offer(16, newSession: false));
        Assert.Equal(1, Offer(15));
        Assert.Equal(2, Offer(16));
        // Twenty-four reaches the limit, and 40 adds nothing past it.
        Assert.Equal(RateUsController.ALLOWED_RATE_US_PER_PLAYER, Offer(24));
        Assert.Equal(RateUsController.ALLOWED_RATE_US_PER_PLAYER, Offer(40));
    }

    [Fact]
    public void ComboSoundsFollowTheirDelays()
    {
        using var game = new TestGame().ToAction();
        var data = Game.Roots.ActionRoot.Data; // ComboSoundDelays { 0, 2, 2, 3 }
        bool[] Ask(int index, int times) => Enumerable.Range(0, times).Select(_ => data.GetComboSoundPermission(index)).ToArray();
        // Delay 0 allows every ask; delay 3 allows one ask in three (true, false, false, true,
        // false); an index past the four delays always allows.
        Assert.Equal(new[] { true, true, true }, Ask(0, 3));
        Assert.Equal(new[] { true, false, false, true, false }, Ask(3, 5));
        Assert.Equal(new[] { true, true }, Ask(4, 2));
    }

    [Fact]
    public void SpawnerRepeatsBlocksMovesOnLoopsTheLastAndStepsBackOnRevive()
    {
        using var game = new TestGame().ToAction();
        var spawner = Game.Roots.ActionRoot.SpawnManager;
        Assert.Equal(1, spawner.CurrentBlockIndex);
        // Blocks 0 to 5 of ActionWaves, repeat counts 0, 1, 1, 1, 0, 2; four copies of the last make room to step back.
        var blocks = TestGame.Field<SpawnBlockData[]>(spawner, "blockDatas");
        // Appends four copies of block 5 as blocks 6 to 9, so the last block has earlier copies to
        // step back to.
        blocks = blocks.Concat(Enumerable.Range(0, 4).Select(_ => Object.Instantiate(blocks[5]))).ToArray();
        spawner.Set("blockDatas", blocks);
        // Ended puts the spawner on a given block and repeat, runs the private OnBlockEnded and
        // returns the block index it moved to.
        int Ended(int block, int repeat)
        {
            spawner.Set("currentBlock", blocks[block]).Set("currentRepeat", repeat);
            typeof(MonstersSpawner).GetMethod("OnBlockEnded", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(spawner, null);
            return spawner.CurrentBlockIndex;
        }
        // Block 2 repeats once: at repeat 0 it stays on 2 and counts the repeat; at repeat 1 it
        // moves to 3 and resets the count; block 9 is last, so it stays there.
        Assert.Equal(2, Ended(2, 0));
        Assert.Equal(1, TestGame.Field<int>(spawner, "currentRepeat"));
        Assert.Equal(3, Ended(2, 1));
        Assert.Equal(0, TestGame.Field<int>(spawner, "currentRepeat"));
        Assert.Equal(9, Ended(9, 2));

        // Revived puts the spawner on a block, fires the revive event and returns the block it
        // steps back to.
        int Revived(int block)
        {
            spawner.Set("currentBlock", blocks[block]);
            Game.Events.KittyRevived.Invoke();
            return spawner.CurrentBlockIndex;
        }
        Assert.Equal(0, Revived(0));
        Assert.Equal(1, Revived(1));
        for (var i = 0; i < 20; i++)
        {
            Thread.Sleep(2);
            // Block 0 and block 1 stay put, block 3 steps back to 2, and block 9 steps back to
            // somewhere from 6 to 8. The check repeats 20 times with short sleeps in between, and
            // block 9 must land in that range on every pass.
            Assert.InRange(Revived(9), 6, 8);
            Assert.Equal(2, Revived(3));
        }
    }

    [Fact]
    public void KittyLosesOneHealthAHitAndARevivesGivesFullHealthAndASecondOfImmortality()
    {
        using var game = new TestGame().ToAction();
        var kitty = Game.Roots.ActionRoot.Kitty; // 3 health
        void Hit(int times)
        {
            for (var i = 0; i < times; i++)
            {
                kitty.TakeDamage(null);
            }
        }
        Game.Roots.ActionRoot.DebugSettings.IsImmortal = true;
        // Hits taken while immortal don't count: afterwards two hits leave the kitty alive and the
        // third kills it.
        Hit(3);
        Assert.True(kitty.IsAlive);
        Game.Roots.ActionRoot.DebugSettings.IsImmortal = false;
        Hit(2);
        Assert.True(kitty.IsAlive);
        Hit(1);
        Assert.False(kitty.IsAlive);

        // The resume event revives the kitty; three hits inside the next second do nothing, and
        // after 1.1 s health is full again, so it takes three more hits to kill it.
        Game.Events.ActionResume.Invoke();
        Assert.True(kitty.IsAlive);
        Hit(3);
        Assert.True(kitty.IsAlive);
        game.Wait(1.1f);
        Hit(2);
        Assert.True(kitty.IsAlive);
        Hit(1);
        Assert.False(kitty.IsAlive);
    }

    [Fact]
    public void ColaBallNeverSpawnsAtFiveColasAndFollowsItsChanceBelow()
    {
        using var game = new TestGame().ToAction();
        var cola = (EnemyKittyColaBallData)Game.Roots.ActionRoot.Data.GetKittyColaBallData();
        (cola.KittyColaBallChanceNoColas, cola.KittyColaBallChanceIfHasSome) = (100, -1);
        Assert.True(cola.CouldBeSpawned());
        Game.Settings.ColaAmount = 2;
        Assert.False(cola.CouldBeSpawned());
        (cola.KittyColaBallChanceNoColas, cola.KittyColaBallChanceIfHasSome) = (-1, 100);
        Assert.True(cola.CouldBeSpawned());
        Game.Settings.ColaAmount = 5;
        // Five colas blocks the ball even with a chance of 100.
        Assert.False(cola.CouldBeSpawned());
        Game.Settings.ColaAmount = 0;
        // Back at zero colas the no-cola chance of -1 applies again, so no spawn.
        Assert.False(cola.CouldBeSpawned());
    }

    [Fact]
    public void TimersFollowTheirLayerPauseStopAndRepeat()
    {
        // Built by hand without TestGame; time moves only through the explicit Update calls.
        var scale = new TimeScaleProvider();
        var timers = new TimerManager(scale);
        int common = 0, unscaled = 0;
        timers.Start(1, () => common++, TimeScaleLayer.Common);
        timers.Start(1, () => unscaled++);
        scale.SetScale(TimeScaleLayer.Common, 0);
        timers.Update(1.5f);
        // At common scale 0 the common timer does not advance, while a timer given no layer fires
        // after the 1.5 s.
        Assert.Equal((0, 1), (common, unscaled));
        scale.SetScale(TimeScaleLayer.Common, 1);
        timers.PauseAll(TimeScaleLayer.Common);
        timers.Update(1.5f);
        Assert.Equal(0, common);
        timers.ResumeAll(TimeScaleLayer.Common);
        timers.Update(1.5f);
        // A paused layer holds its timers even at scale 1; resumed, the next 1.5 s fires the
        // common timer.
        Assert.Equal(1, common);

        int stopped = 0, kept = 0, repeated = 0;
        Action stop = () => stopped++;
        timers.Start(1, stop);
        timers.Start(2, stop);
        timers.Start(1, () => kept++);
        // Stopping null through either overload is accepted and has no effect.
        timers.Stop((Action)null);
        timers.Stop((TimerManager.Timer)null);
        // Stopping by delegate removes both timers that use it, so stopped stays 0 while kept
        // fires once.
        timers.Stop(stop);
        timers.Start(1, () => repeated++).SetRepeated();
        timers.Update(2.5f);
        timers.Update(0.5f);
        // The repeating one-second timer fires at 1 and 2 during the 2.5 s update and at 3 during
        // the next half second: 3 in all.
        Assert.Equal((0, 1, 3), (stopped, kept, repeated));

        var ear = new GameObject("ear").AddComponent<Ear>();
        var orphan = timers.Start(1, ear.Hear);
        Object.DestroyImmediate(ear.gameObject);
        timers.Update(1);
        Assert.Equal(0, ear.Heard);
        // A timer whose target object was destroyed does not call it and reports itself as not
        // working.
        Assert.False(orphan.IsWorking);
    }

    [Fact]
    public void SignalKeepsEachListenerOnceInOrderDropsTheDestroyedAndSkipsTheInactive()
    {
        var heard = new List<string>();
        var signal = new Signal<string>();
        Action<string> a = s => heard.Add("a" + s), b = s => heard.Add("b" + s);
        signal.Listen(b);
        signal.Listen(a);
        signal.Listen(b);
        signal.Invoke("!");
        // A repeated Listen is ignored: b is kept once, and listeners are called in the order
        // first added.
        Assert.Equal(new[] { "b!", "a!" }, heard);

        var ear = new GameObject("ear").AddComponent<Ear>();
        var ears = new Signal();
        ears.Listen(ear.Hear);
        ear.gameObject.SetActive(false);
        ears.Invoke();
        // An inactive target is skipped but kept; once active again it is called.
        Assert.Equal(0, ear.Heard);
        ear.gameObject.SetActive(true);
        ears.Invoke();
        Assert.Equal(1, ear.Heard);
        Object.DestroyImmediate(ear.gameObject);
        ears.Invoke();
        Assert.Equal(1, ear.Heard);
        // A destroyed target is not called and is dropped, leaving no listeners.
        Assert.False(ears.HasListeners);
    }

    [Fact]
    public void UiManagerShowsOnePopupAndTheFadeClosesOnlyThoseThatAllowIt()
    {
        using var game = new TestGame().ToMenu();
        Game.UiManager.Open(PopupId.Settings);
        Game.UiManager.Open(PopupId.Info);
        game.Wait(0.1f);
        // Opening a second popup replaces the first, so only one shows at a time.
        Assert.Null(TestGame.Popup<SettingsPopup>());
        Assert.NotNull(TestGame.Popup<InfoPopup>());
        game.Run("click popupFade").Wait(0.1f);
        // A click on the fade closes Info, but the revive popup stays open.
        Assert.Null(TestGame.Popup<InfoPopup>());

        Game.UiManager.Open(PopupId.Revive);
        game.Run("click popupFade").Wait(0.1f);
        Assert.NotNull(TestGame.Popup<RevivePopup>());
    }

    [Fact]
    public void StateManagerIgnoresTheSameStateUnlessAskedToReload()
    {
        using var game = new TestGame().ToMenu();
        var menu = Game.Roots.MenuRoot;
        Game.UiManager.Open(PopupId.Help);
        Game.StateManager.SetState(GameState.Menu);
        game.Wait(0.1f);
        // Setting the state already current does nothing: the same menu root stays and the open
        // popup is kept.
        Assert.Same(menu, Game.Roots.MenuRoot);
        Assert.NotNull(TestGame.Popup<HelpPopup>());

        Game.StateManager.SetState(GameState.Menu, reloadSameState: true);
        game.Wait(0.1f);
        // With reloadSameState the menu root is rebuilt and the popup is closed.
        Assert.NotSame(menu, Game.Roots.MenuRoot);
        Assert.Null(TestGame.Popup<HelpPopup>());
    }
}

/// <summary>A listener on a Unity object, for the rules on destroyed and inactive targets.</summary>
public class Ear : MonoBehaviour
{
    /// <summary>
    /// Counts Hear calls, so a test can see whether a timer or signal reached this object.
    /// </summary>
    public int Heard;

    public void Hear() => Heard++;
}
