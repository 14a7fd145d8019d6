/*
 * Builds the Action scene's spawn blocks as scene objects and returns them in play order.
 * BuildBlocks lays out the whole schedule as one nested expression, and Block, Wave, Random,
 * Setter and Step each create one object and hand back its component, so the inner arguments are
 * built first. Random and Setter share the static waveIndex: BuildBlocks resets it, and each wave
 * takes the next number for its name and index. Column and Row only compute spawn positions for
 * Setter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Action scene's blocks of waves and tutorial steps. Block 0 is the first-launch tutorial,
/// block 1 the opening; each later block opens with a warning, and the last one loops.
/// </summary>
public static partial class ActionScene
{
    /// <summary>
    /// Count of waves built so far in the current BuildBlocks call; the wave built last holds the
    /// highest number.
    /// </summary>
    static int waveIndex;

    static SpawnBlockData[] BuildBlocks(Transform holder)
    {
        // Reset so a second build numbers its waves from 1 again instead of going on from the last
        // run.
        waveIndex = 0;
        // Block objects go under this child of holder, while the waves and tutorial steps are
        // parented to holder itself.
        var blocks = Builder.Obj("blocks", holder).transform;
        // Short local names that keep the quality lists below compact.
        const EnemyQuality Easy = EnemyQuality.Easy, Medium = EnemyQuality.Medium, Hard = EnemyQuality.Hard;
        var none = e_WarningID.No_Warning;

        // C# evaluates arguments left to right, so waves are numbered in the order they appear
        // here: six blocks of three waves each give Wave 1 to Wave 18. The last wave passes its
        // warning by name to reach the Random overload that takes one.
        return new[]
        {
            Block(blocks, "Tutorial", none, 0,
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Green, Column(0, 1))), 6f,
                    Step<HowToKillContent>(holder, 1, 0.5f, 12f, "Tap the screen to shoot the blob!")),
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Green, Column(0, 3))), 7f,
                    Step<ArrowReloadContent>(holder, 2, 1.5f, 0f, "The bow needs a moment to reload.")),
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Green, Row(16.5f, 5))), 4f,
                    Step<RenlaniaTutorialContent>(holder, 3, 0.5f, 11f, "Too many blobs? Call Renlania!"))),
            Block(blocks, "Opening", none, 1,
                Wave(Random(holder, new[] { (Easy, 3) }, (EnemyType.Common, EnemySubtype.Green)), 4f),
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Green, Column(0, 4))), 4f),
                Wave(Random(holder, new[] { (Easy, 4) }), 5f)),
            Block(blocks, "Chargers and flyers", e_WarningID.Next_Battle, 1,
                Wave(Random(holder, new[] { (Medium, 3) }, (EnemyType.Common, EnemySubtype.GreenShield), (EnemyType.Charger, EnemySubtype.Red)), 5f),
                Wave(Setter(holder, (EnemyType.Flyer, EnemySubtype.Blue, new[] { new Vector2(-4, 8), new Vector2(4, 8) })), 4f),
                Wave(Random(holder, new[] { (Easy, 3), (Medium, 2) }, (EnemyType.Common, EnemySubtype.Blue), (EnemyType.Charger, EnemySubtype.Red), (EnemyType.Flyer, EnemySubtype.Blue)), 5f)),
            Block(blocks, "Barriers and splitters", e_WarningID.Next_Battle, 1,
                Wave(Setter(holder, (EnemyType.Barrier, EnemySubtype.None, Row(15f, 1)), (EnemyType.Common, EnemySubtype.Green, Column(0, 3, 17.5f))), 5f),
                Wave(Random(holder, new[] { (Medium, 2) }, (EnemyType.Splitter, EnemySubtype.Green)), 5f),
                Wave(Random(holder, new[] { (Easy, 3), (Medium, 1) }), 4f)),
            Block(blocks, "Destroyers", e_WarningID.Epic_Battle, 0,
                Wave(Random(holder, new[] { (Hard, 1), (Easy, 3) }, (EnemyType.Destroyer, EnemySubtype.Red), (EnemyType.Common, EnemySubtype.Green), (EnemyType.Common, EnemySubtype.Blue)), 6f),
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Red, Row(16.5f, 4)), (EnemyType.Common, EnemySubtype.Blue, Column(0, 3, 18.5f))), 4f),
                Wave(Random(holder, new[] { (Hard, 1), (Medium, 2) }, (EnemyType.Destroyer, EnemySubtype.Red), (EnemyType.Flyer, EnemySubtype.Blue), (EnemyType.Splitter, EnemySubtype.Green)), 6f)),
            Block(blocks, "Everything", e_WarningID.Next_Battle, 2,
                Wave(Random(holder, new[] { (Easy, 4), (Medium, 2) }), 5f),
                Wave(Setter(holder, (EnemyType.Common, EnemySubtype.Green, Column(-3, 4)), (EnemyType.Common, EnemySubtype.Blue, Column(3, 4))), 4f),
                Wave(Random(holder, new[] { (Medium, 3), (Hard, 2) }, warning: e_WarningID.Epic_Battle), 7f)),
        };
    }

    /// <summary>
    /// Points stacked upward from y in steps of 1.6 at a fixed x; Column(0, 3) gives (0, 16.5), (0,
    /// 18.1), (0, 19.7), and Column(0, 3, 17.5f) starts at 17.5 instead.
    /// </summary>
    static Vector2[] Column(float x, int count, float y = 16.5f) =>
        Enumerable.Range(0, count).Select(i => new Vector2(x, y + 1.6f * i)).ToArray();

    /// <summary>
    /// Points 2 apart, centred on x = 0 by subtracting count - 1; Row(16.5f, 5) gives x = -4, -2,
    /// 0, 2, 4, and Row(15f, 1) a single point at x = 0.
    /// </summary>
    static Vector2[] Row(float y, int count) =>
        Enumerable.Range(0, count).Select(i => new Vector2(2f * i - (count - 1), y)).ToArray();

    /// <summary>
    /// Creates a named object under parent and gives its SpawnBlockData the warning, the repeat
    /// count and the waves in the order passed.
    /// </summary>
    static SpawnBlockData Block(Transform parent, string name, e_WarningID warning, int repeats, params SpawnBlockData.WaveData[] waves) =>
        Add<SpawnBlockData>(Builder.Obj(name, parent), ("shownWarningMessage", warning), ("repeatCount", repeats), ("waveList", waves));

    /// <summary>
    /// useTutorial is true only when a step is passed, so plain waves leave TutorialContent null.
    /// </summary>
    static SpawnBlockData.WaveData Wave(EnemiesWave wave, float delay, TutorialStepContent step = null) =>
        new SpawnBlockData.WaveData { Wave = wave, Delay = delay, useTutorial = step != null, TutorialContent = step };

    /// <summary>
    /// Forwards to the overload below with no warning; the types list may be empty, as in several
    /// waves above.
    /// </summary>
    static EnemiesWave Random(Transform holder, (EnemyQuality quality, int count)[] counts, params (EnemyType, EnemySubtype)[] types) =>
        Random(holder, counts, e_WarningID.No_Warning, types);

    static EnemiesWave Random(Transform holder, (EnemyQuality quality, int count)[] counts, e_WarningID warning,
        params (EnemyType type, EnemySubtype subtype)[] types)
    {
        // Incremented before use, so the first wave built is numbered 1.
        waveIndex++;
        // Each (quality, count) pair becomes an EnemyQualityPare and each (type, subtype) an
        // EnemyTypePare; every random wave gets the same 0.4 to 1 second spawn-delay range.
        return Add<RandomWave>(Builder.Obj("Wave " + waveIndex, holder), ("index", waveIndex), ("shownWarningMessage", warning),
            ("enemySetupData", counts.Select(c => new EnemyQualityPare { Quality = c.quality, Count = c.count }).ToArray()),
            ("typeList", types.Select(t => new EnemyTypePare { Type = t.type, Subtype = t.subtype }).ToArray()),
            ("minRespDelay", 0.4f), ("maxRespDelay", 1f));
    }

    /// <summary>
    /// A wave of EnemySetters, each spawning its enemy at its points.
    /// </summary>
    static EnemiesWave Setter(Transform holder, params (EnemyType type, EnemySubtype subtype, Vector2[] points)[] setters)
    {
        waveIndex++;
        var wave = Builder.Obj("Wave " + waveIndex, holder);
        // Each tuple becomes its own EnemySetter child of the wave, so a wave with two tuples,
        // like the barrier wave, has two setters.
        foreach (var (type, subtype, points) in setters)
        {
            var setter = Builder.Obj("EnemySetter", wave.transform);
            foreach (var point in points)
            {
                // One child per position, placed at the point's x and y and given a 0.5 by 0.5
                // BoxCollider2D.
                Builder.Obj("point", setter.transform, point.x, point.y).AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            }
            // Each setter asks for exactly one enemy type and uses a fixed 0.1 respawn delay.
            Add<EnemySetter>(setter, ("respDelay", 0.1f),
                ("requaeredEnemy", new[] { new EnemyTypePare { Type = type, Subtype = subtype } }));
        }
        // The wave component is added last, after all its setter children exist.
        return Add<EnemiesWave>(wave, ("index", waveIndex));
    }

    /// <summary>
    /// A tutorial step: full-screen layer with its text and button, faded in by the step itself.
    /// </summary>
    static T Step<T>(Transform holder, int order, float delay, float distance, string text) where T : TutorialStepContent
    {
        // The layer is sized from Screen.width and Screen.height at build time.
        var go = Builder.Ui(typeof(T).Name, holder, Screen.width, Screen.height).gameObject;
        // Added before the buttons so their click handlers can be bound to this instance.
        var step = go.AddComponent<T>();
        Button button;
        // The button depends on the step's type: Renlania steps get the ultimate button,
        // arrow-reload steps an OK button with the reload image, and any other step a shoot
        // button.
        if (step is RenlaniaTutorialContent renlania)
        {
            button = Builder.Button("ultymateButton", go.transform, renlania.OnUltimateClick, "ultimate_button", 410, -810, 200, 200);
            // The Renlania button is stored here and also, below, as the actionButton.
            Set(step, ("ultymateButton", button));
        }
        else if (step is ArrowReloadContent)
        {
            button = Builder.Button("actionButton", go.transform, step.ReleaseGame, "ok_button", 0, -500, 400, 150);
            // The reload image sits inside its own 80 by 80 parent, and both are handed to the
            // step as separate fields.
            var parent = Builder.Ui("arrowReloadParent", go.transform, 80, 80, 160, -720);
            var image = Builder.Image("arrowReloadImage", parent, "arrow_reload", 80, 80);
            image.material = new Material("ArrowReload");
            Set(step, ("arrowReloadImage", image), ("arrowReloadParent", parent));
        }
        else
        {
            button = Builder.Button("actionButton", go.transform, step.Shoot, "shoot_button", 0, -500, 400, 150);
        }
        // order becomes numberInTutorOrder, delay startStepDelay and distance activatedDistance;
        // the tutorial passes 1, 2 and 3, with distance 0 for the reload step. The CanvasGroup
        // goes on the same full-screen object as the step.
        return Set(step, ("startStepDelay", delay), ("activatedDistance", distance), ("fadeDuration", 0.3f),
            ("text", Builder.Text("text", go.transform, text, 0, 300)), ("canvasGroup", go.AddComponent<CanvasGroup>()),
            ("actionButton", button), ("numberInTutorOrder", order));
    }
}
