using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Builds the "Action" scene: the play field, its data, pools, waves, kitty, HUD and backgrounds.
/// World units: an orthographic camera of size 16 on a 1080 x 1920 screen, so the field spans
/// x -9..9 and y -16..16; the kitty sits at y -12 and enemies enter at the top.
/// </summary>
public static partial class ActionScene
{
    const float KittyY = -12f;

    public static void Build()
    {
        // The root stays inactive while it is built, so no component wakes before its fields are
        // set; the last line of Build wakes them all together.
        var root = new GameObject("ActionRoot");
        root.SetActive(false);
        var rootT = root.transform;

        // Prefabs for the pools, waves and tutorial steps: never awake, their clones do.
        var holder = Builder.Obj("prefabs", rootT);
        holder.SetActive(false);

        var actionRoot = root.AddComponent<ActionRoot>();
        var data = root.AddComponent<ActionData>();
        // Play starts at block 1, which skips the tutorial block 0.
        Add<DebugSettings>(root, ("StartingBlockIndex", 1), ("SpawnedEnemy", EnemyType.Common));
        var spawner = root.AddComponent<MonstersSpawner>();

        var cameraObject = Builder.Obj("camera", rootT);
        // Placed at z -10 so the field at z 0 is in front of the camera.
        cameraObject.transform.localPosition = new Vector3(0, 0, -10f);
        cameraObject.tag = "MainCamera";
        var camera = cameraObject.AddComponent<Camera>();
        // A half-height of 16 on a 1080 x 1920 screen gives a half-width of 16 * 1080 / 1920 = 9.
        camera.orthographicSize = 16f;

        // Half a unit above the top edge, spanning x -7..7.
        var spawnPoint = Builder.Obj("spawnPoint", rootT, 0, 16.5f).AddComponent<BoxCollider2D>();
        spawnPoint.size = new Vector2(14f, 0.5f);

        // Arrows end above the screen and beyond its sides.
        var deadZone = Builder.Obj("ArrowsDeadZone", rootT);
        deadZone.tag = "Arrows dead zone";
        // The top box covers y 17..21 and x -15..15. The side boxes cover x ±9.5..±13.5 and y
        // -24..24, half a unit past each side edge.
        foreach (var (x, y, w, h) in new[] { (0f, 19f, 30f, 4f), (-11.5f, 0f, 4f, 48f), (11.5f, 0f, 4f, 48f) })
        {
            var box = deadZone.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(x, y);
            box.size = new Vector2(w, h);
        }

        BuildBackgrounds(rootT, holder.transform);
        // The HUD has to come before the pools, which need its canvas, effects layer and warning
        // prefab.
        BuildHud(rootT, holder.transform, out var canvas, out var effectsLayer, out var warning);
        BuildEnemyData(root, data);
        var enemies = BuildPools(rootT, holder.transform, actionRoot, spawnPoint, canvas, effectsLayer, warning);
        Set(data, ("KittyShootCooldown", 0.5f), ("KittyUltimateCooldown", 10f), ("KittyStartingHealth", 3),
            ("EnemiesSpawnRate", 1.5f), ("ShowReviveDelay", 1.5f), ("RevivesPerPlaySession", 1),
            ("KillsForCombo", 3f), ("ComboSoundDelays", new[] { 0, 2, 2, 3 }),
            ("MinComboScore", 100), ("ComboScoreDelta", 50),
            ("EnemyCommon", enemies.common), ("EnemyCharger", enemies.charger), ("EnemyFlyer", enemies.flyer),
            ("EnemyDestroyer", enemies.destroyer), ("EnemyBarrier", enemies.barrier),
            ("EnemySplitter", enemies.splitter), ("EnemyKittyColaBall", enemies.cola));
        // BuildBlocks resets the wave numbering on each build.
        Set(spawner, ("spawnPoint", spawnPoint), ("blockDatas", BuildBlocks(holder.transform)));
        BuildKitty(rootT, camera);

        root.SetActive(true);
    }

    static void BuildKitty(Transform parent, Camera cam)
    {
        var kitty = Builder.Obj("Kitty", parent, 0, KittyY);
        // Bone positions are skeleton units; the skeleton's scale keeps the bow close to the kitty.
        var skeleton = Skeleton("kittySkeleton", kitty.transform, "kitty", new[] { "root", "bow", "arrow" }, "idle",
            ("idle", 1f), ("string", 0.3f), ("death", 0.8f));
        // One skeleton unit is 0.05 world units, so 20 skeleton units make one world unit.
        skeleton.transform.localScale = Vector3.one * 0.05f;
        var aimStart = Builder.Obj("aimStartTransform", kitty.transform, 0, 0.5f);

        Add<KittyController>(kitty, ("kittySkeleton", skeleton),
            ("resurectionEffect", Effect("resurectionEffect", kitty.transform, 1f)),
            ("ultimateEffect", Effect("ultimateEffect", kitty.transform, 3f)),
            ("destroyerDeathEffect", Effect("destroyerDeathEffect", kitty.transform, 1.5f)),
            ("bowBoneName", "bow"), ("arrowBoneName", "arrow"),
            ("idleAnimName", "idle"), ("stringAnimName", "string"), ("deathAnimName", "death"));
        // These are looked up, not added, so they have to be on the kitty once KittyController is
        // added.
        Set(kitty.GetComponent<KittyAim>(), ("kittySkeleton", skeleton), ("bowBoneName", "bow"), ("camera", cam),
            ("aimStartTransform", aimStart.transform), ("maxRotationAngle", 120f));
        Set(kitty.GetComponent<KittyAimGraphics>(), ("kittySkeleton", skeleton), ("bowBoneName", "bow"));
    }

    static void BuildHud(Transform parent, Transform holder, out Canvas canvas, out Transform effectsLayer,
        out WarningElement warning)
    {
        // Canvas units are screen pixels from the bottom-left corner.
        var hud = Builder.Ui("ActionUI", parent, Screen.width, Screen.height).gameObject;
        canvas = hud.AddComponent<Canvas>();
        var ui = hud.AddComponent<ActionUIHandler>();
        var t = hud.transform;

        // Starts fully transparent and covers the whole screen.
        var fade = Builder.Image("gameOverFade", t, null, Screen.width, Screen.height, Screen.width / 2, Screen.height / 2);
        fade.color = new Color(0, 0, 0, 0);
        // Fixed pixel positions: 540 is the middle of a 1080-pixel width.
        var score = Builder.Text("scoreText", t, "0", 540, 1780);
        var reloadParent = Builder.Ui("arrowReloadParent", t, 80, 80, 700, 240);
        var reloadImage = Builder.Image("arrowReloadImage", reloadParent, "arrow_reload", 80, 80);
        reloadImage.material = new Material("ArrowReload");

        var ultimate = Builder.Button("ultimateButton", t, ui.OnMiomiButtonClick, "ultimate_button", 950, 150, 200, 200);
        Add<UltimateButtonWigle>(ultimate.gameObject, ("ColaButton", ultimate), ("MinEnemiesToWigle", 6), ("WigleDelay", 3f));
        var colaCount = Builder.Image("colaCountImage", ultimate.transform, "cola_count_0", 120, 120);
        colaCount.material = new Material("ColaCount");

        var pause = Builder.Button("pauseButton", t, ui.OnPauseButtonClick, "pause_button", 990, 1830, 120, 120);
        var tutorial = Builder.Ui("tutorialContent", t, Screen.width, Screen.height, Screen.width / 2, Screen.height / 2);
        effectsLayer = Builder.Ui("effectsLayer", t, Screen.width, Screen.height);

        // The warning is assigned inside the tuple, so the out parameter holds the prefab when
        // BuildHud returns.
        Set(ui, ("scoreText", score), ("highlightColor", new Color(1f, 0.85f, 0.2f)),
            ("gameOverFade", fade), ("gameOverFadeAlpha", 0.6f),
            ("arrowReloadImage", reloadImage), ("arrowReloadParent", reloadParent),
            ("warningElement", warning = WarningPrefab(holder, canvas)),
            ("ultimateButton", ultimate), ("colaCountImage", colaCount), ("_colasCountImages", Builder.Sprites("cola_count_", 0, 6)),
            ("pauseButton", pause), ("tutorialContent", tutorial), ("showReviveDelay", 1.5f));
    }

    static WarningElement WarningPrefab(Transform holder, Canvas canvas)
    {
        // The element and its messages live under the inactive holder as prefabs.
        var go = Builder.Ui("warningElement", holder, 900, 300, Screen.width / 2, Screen.height / 2).gameObject;
        var text = Builder.Text("textField", go.transform, "", 0, 0);
        var messages = new GameObject[2];
        var ids = new[] { (e_WarningID.Next_Battle, AudioId.Warning_Next_Battle, "Next battle!"),
            (e_WarningID.Epic_Battle, AudioId.Warning_Epic_Battle, "Epic battle!") };
        for (var i = 0; i < ids.Length; i++)
        {
            // Each message object is named after its warning value, such as "Next_Battle".
            var message = Builder.Text(ids[i].Item1.ToString(), holder, ids[i].Item3, 0, 0).gameObject;
            Add<WarningData>(message, ("warningID", ids[i].Item1), ("audioClip", ids[i].Item2));
            messages[i] = message;
        }
        return Add<WarningElement>(go, ("canvasGroup", go.AddComponent<CanvasGroup>()), ("textField", text),
            ("showTime", 2f), ("canvas", canvas), ("textToShowPrefab", messages));
    }

    static void BuildBackgrounds(Transform parent, Transform holder)
    {
        var controller = Builder.Obj("BackController", parent);
        var forest = Builder.Obj("Forest", holder);
        // Sorting orders stack sky -10, trees or houses -5, decor 0, then fog 5 on top.
        var fog = SpriteLayer("fog", forest.transform, 5);
        var specials = new GameObject[5];
        var names = new[] { "particlesObj1", "particlesObj2", "fireflyes1", "fireflyes2", "fireflyes3" };
        for (var i = 0; i < specials.Length; i++)
        {
            specials[i] = Builder.Obj(names[i], forest.transform);
            // The special effects start inactive.
            specials[i].SetActive(false);
        }
        var leaves = Effect("leaves", forest.transform, 5f);
        var forestSwapper = Add<ForestSwapper>(forest,
            ("renderers", new List<SpriteRenderer> { SpriteLayer("sky", forest.transform, -10), SpriteLayer("trees", forest.transform, -5) }),
            ("decorSprite", SpriteLayer("decor", forest.transform, 0).transform),
            ("particlesObj1", specials[0]), ("particlesObj2", specials[1]),
            ("fireflyes1", specials[2]), ("fireflyes2", specials[3]), ("fireflyes3", specials[4]),
            ("particles", new List<ParticleSystem> { leaves }),
            ("fog", new List<SpriteRenderer> { fog }));
        var backgrounds = new List<Background>
        {
            Add<Background>(forest, ("Style", BackgroundStyle.Forest), ("Swapper", forestSwapper)),
            PlainBackground(holder, "Village", BackgroundStyle.Village),
            PlainBackground(holder, "Castle", BackgroundStyle.Castle),
        };
        Add<BackgroundController>(controller, ("Backgrounds", backgrounds));
    }

    /// <summary>
    /// Like the forest, but with no fog, particles or special effects.
    /// </summary>
    static Background PlainBackground(Transform holder, string name, BackgroundStyle style)
    {
        var go = Builder.Obj(name, holder);
        var swapper = Add<BackSwapper>(go,
            ("renderers", new List<SpriteRenderer> { SpriteLayer("sky", go.transform, -10), SpriteLayer("houses", go.transform, -5) }),
            ("decorSprite", SpriteLayer("decor", go.transform, 0).transform));
        return Add<Background>(go, ("Style", style), ("Swapper", swapper));
    }

    #region Helpers

    static SpriteRenderer SpriteLayer(string name, Transform parent, int order)
    {
        var renderer = Builder.Obj(name, parent).AddComponent<SpriteRenderer>();
        renderer.sortingOrder = order;
        return renderer;
    }

    static ParticleSystem Effect(string name, Transform parent, float duration)
    {
        var particles = Builder.Obj(name, parent).AddComponent<ParticleSystem>();
        var main = particles.main;
        main.duration = duration;
        return particles;
    }

    static SkeletonAnimation Skeleton(string name, Transform parent, string asset, string[] bones, string loop,
        params (string, float)[] animations)
    {
        var go = Builder.Obj(name, parent);
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(asset);
        var skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = SkeletonDataAsset.Create(asset, bones, animations);
        if (loop != null)
        {
            skeleton.AnimationName = loop;
        }
        return skeleton;
    }

    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component
    {
        // Fields are set straight after AddComponent; under an inactive root, Awake has not run
        // yet.
        return Set(go.AddComponent<T>(), fields);
    }

    /// <summary>
    /// Fills several serialized fields at once with Builder.Set.
    /// </summary>
    static T Set<T>(T target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            target.Set(name, value);
        }
        return target;
    }

    #endregion
}
