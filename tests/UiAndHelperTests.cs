using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI effects, the raycast input and the helpers, as a player or a caller sees them.</summary>
public class UiAndHelperTests
{
    const float Frame = 1f / 60;

    [Fact]
    public void BestScoreGradientRunsTopToBottomAndSetDirtyReappliesIt()
    {
        using var game = new TestGame().ToMenu();
        var score = TestGame.Find<Text>("scoreText");
        var gradient = score.GetComponent<UITextGradient>();
        // Of the four vertices in each glyph quad, the first two take the top colour and the last
        // two the bottom one.
        Assert.All(score.vertices.Where((v, i) => i % 4 < 2), v => Assert.Equal((Color32)gradient.m_color1, v.color));
        Assert.All(score.vertices.Where((v, i) => i % 4 >= 2), v => Assert.Equal((Color32)gradient.m_color2, v.color));

        gradient.m_color1 = Color.black;
        // The new colour shows only after a frame has passed.
        game.Wait(Frame);
        Assert.Equal((Color32)Color.black, score.vertices[0].color);
    }

    [Fact]
    public void PlayButtonIconGoesDownWhilePressedAndBackOnRelease()
    {
        using var game = new TestGame().ToMenu();
        var button = TestGame.Find("OnPlayClick").transform;
        var icon = TestGame.Find("icon").transform;
        var (iconY, buttonY) = (icon.position.y, button.position.y);
        game.Run("down 540 760 OnPlayClick");
        Assert.Equal(iconY - 2, icon.position.y, 3);
        Assert.Equal(buttonY, button.position.y);
        game.Run("up 540 760 OnPlayClick");
        Assert.Equal(iconY, icon.position.y, 3);
    }

    [Fact]
    public void SpriteFaderFadesOutAndInOverItsTime()
    {
        using var game = new TestGame().ToMenu();
        var sprite = new GameObject("fader").AddComponent<SpriteRenderer>();
        var fader = sprite.gameObject.AddComponent<SpriteFader>();
        fader.FadeOut();
        game.Wait(1);
        // Alpha drops by about 0.4 in the first second, and fading in gains the same 0.4 back.
        Assert.Equal(0.6f, sprite.color.a, 1);
        game.Wait(2);
        Assert.InRange(sprite.color.a, 0, 0.01f);
        fader.FadeIn();
        game.Wait(1);
        Assert.Equal(0.4f, sprite.color.a, 1);
    }

    [Fact]
    public void SplashCoversAStateChangeMadeWithIt()
    {
        using var game = new TestGame().ToMenu();
        Game.StateManager.SetState(GameState.Action, withSplash: true);
        game.Wait(Frame);
        var splash = TestGame.Find<Image>("splashImage");
        Assert.Equal(GameState.Menu, Game.StateManager.CurrentState);
        // One frame in, the splash is partly drawn and the old state still holds.
        Assert.InRange(splash.color.a, 0.01f, 0.99f);
        game.Wait(0.1f);
        Assert.Equal(GameState.Action, Game.StateManager.CurrentState);
        // The state switches only once the splash is fully opaque.
        Assert.Equal(1, splash.color.a);
        game.Wait(1);
        Assert.Null(TestGame.Find("switchSceneScreen"));
    }

    [Fact]
    public void RenlaniaButtonPulsesAfterItsDelay()
    {
        using var game = new TestGame();
        // Waiting for the menu itself, rather than using ToMenu, makes the delay count from the
        // first menu frame.
        while (Game.StateManager.CurrentState != GameState.Menu)
        {
            game.Wait(Frame);
        }
        var button = TestGame.Find("OnRenlaniaClick").transform;
        // At 3.9 seconds the button is still at rest, and by 4.05 seconds it is pulsing.
        game.Wait(3.9f);
        Assert.Equal(1, button.localScale.x);
        game.Wait(0.15f);
        Assert.True(button.localScale.x > 1);
    }

    [Fact]
    public void SpecialAttackButtonPulsesWithColaAndSixEnemiesNear()
    {
        using var game = new TestGame().ToAction();
        game.Wait(0.5f);
        var button = TestGame.Find("ultimateButton").transform;
        // These enemies stand at x = -5, -3, -1, 1, 3 and 5.
        var enemies = Enumerable.Range(0, 6).Select(i => TestGame.Spawn<EnemyCommon>(EnemyType.Common, 2 * i - 5, 0)).ToList();
        game.Wait(0.1f);
        Assert.Equal(1, button.localScale.x, 3);

        // Moving one far away leaves five near, so cola alone must not start the pulse.
        enemies[5].transform.position = new Vector3(0, 30, 0);
        Game.Settings.ColaAmount = 1;
        game.Wait(0.5f);
        Assert.Equal(1, button.localScale.x, 3);
        // This enemy brings the near count back to six.
        TestGame.Spawn<EnemyCommon>(EnemyType.Common, 6, 0);
        game.Wait(0.05f);
        Assert.True(button.localScale.x > 1);
    }

    [Fact]
    public void InputHelperRaisesItsEventsOnADrag()
    {
        using var game = new TestGame();
        var helper = new GameObject("dragArea", typeof(RectTransform)).AddComponent<InputHelper>();
        var heard = new List<string>();
        helper.onBeginDrag.AddListener(() => heard.Add("begin"));
        helper.onEndDrag.AddListener(() => heard.Add("end"));
        game.Run("drag dragArea 200 0");
        Assert.Equal(new[] { "begin", "end" }, heard);
    }

    [Fact]
    public void RaycastInputReportsWorldHitPointsOnItsLayersOnly()
    {
        using var game = new TestGame();
        var camera = new GameObject("rayCamera").AddComponent<Camera>();
        camera.orthographicSize = 16;
        camera.transform.position = new Vector3(0, 0, -10);
        Box("target", 8, new Vector3(2, 3, 0));
        Box("otherLayer", 9, new Vector3(2, 3, -3));
        Box("onlyOther", 9, new Vector3(-4, 0, 0));

        var input = new GameObject("rayPanel", typeof(RectTransform)).AddComponent<InputHandlerByRaycasts>().Set("camera", camera);
        // The mask covers layer 8 only.
        input.layersToHit = 1 << 8;
        var downs = new List<Vector3>();
        var drags = new List<Vector3>();
        input.OnDownSignal.Listen(downs.Add);
        input.OnEndDragSignal.Listen(drags.Add);

        // 60 pixels a world unit: (660, 1140) is the point (2, 3), (300, 960) the point (-4, 0).
        game.Run("down 660 1140 rayPanel", "down 300 960 rayPanel", "move 660 1140", "drag rayPanel 60 0");
        // The second press lands only on a layer 9 box, so it raises no signal; the first passes
        // the nearer layer 9 box and hits the front face of the target at z = -0.5.
        Assert.True((Assert.Single(downs) - new Vector3(2, 3, -0.5f)).magnitude < 0.001f);
        // A 60 pixel drag is one world unit, so the end point moves from x = 2 to x = 3, still
        // inside the target, which spans 0 to 4.
        Assert.True((Assert.Single(drags) - new Vector3(3, 3, -0.5f)).magnitude < 0.001f);
    }

    static void Box(string name, int layer, Vector3 position)
    {
        var box = new GameObject(name) { layer = layer }.AddComponent<BoxCollider>();
        box.transform.position = position;
        box.size = new Vector3(4, 4, 1);
    }

    [Fact]
    public void Math2RemapsAndDrawsWithinRange()
    {
        Assert.Equal(150, Math2.Remap(5, 0, 10, 100, 200));
        // (3 - 2) / (6 - 2) = 0.25.
        Assert.Equal(0.25f, Math2.Remap01(3, 2, 6));
        var draws = Enumerable.Range(0, 100).Select(_ => Math2.Random01()).ToList();
        Assert.All(draws, d => Assert.InRange(d, 0, 1));
        var bools = Enumerable.Range(0, 100).Select(_ => Math2.RandomBool()).ToList();
        Assert.Contains(true, bools);
        Assert.Contains(false, bools);
    }

    [Fact]
    public void CoroutineProviderRunsStopsAndRunsAtTheEndOfTheFrame()
    {
        using var game = new TestGame();
        var frames = 0;
        IEnumerator Count()
        {
            while (true)
            {
                frames++;
                yield return null;
            }
        }
        var routine = Count();
        Game.CoroutineProvider.StartCoroutine(routine);
        game.Wait(3 * Frame);
        Game.CoroutineProvider.StopCoroutine(routine);
        game.Wait(3 * Frame);
        // The first step runs inside StartCoroutine, so three frames give 1 + 3 = 4, and the three
        // frames after the stop add none.
        Assert.Equal(4, frames);

        var ran = false;
        Game.CoroutineProvider.RunInEndOfFrame(() => ran = true);
        // The action waits for the end of the frame.
        Assert.False(ran);
        game.Wait(Frame);
        Assert.True(ran);
    }

    [Fact]
    public void PoolsReuseReturnedItemsGrowWhenEmptyAndGoWithTheirScene()
    {
        using var game = new TestGame().ToAction();
        var pool = Game.PoolManager.GetPool(ObjectPoolName.EnemyKillParticle);
        var items = Enumerable.Range(0, 6).Select(_ => Game.PoolManager.Pop<EnemyKillParticle>(ObjectPoolName.EnemyKillParticle)).ToList();
        Assert.Equal(6, items.Distinct().Count());
        Assert.All(items, i => Assert.True(i.gameObject.activeSelf && !i.IsPooled));

        items[2].ReturnToPool();
        Assert.False(items[2].gameObject.activeSelf);
        Assert.True(items[2].IsPooled);
        // An item that was returned is the next one popped.
        Assert.Same(items[2], pool.Pop());

        Game.StateManager.SetState(GameState.Menu);
        game.Wait(0.1f);
        // The pool is removed along with the action scene, so looking it up throws.
        Assert.Throws<KeyNotFoundException>(() => Game.PoolManager.GetPool(ObjectPoolName.EnemyKillParticle));
    }
}
