using System;
using UnityEngine;

/// <summary>
/// The Action scene's enemy data and pools. Speeds are in AEnemy's units: MovementSpeed * 0.075 *
/// the step curve (about 0.8 on average) world units a frame, so 1.2 walks about 4.3 units a second
/// and a blob crosses the field to the kitty in some eight seconds.
/// </summary>
public static partial class ActionScene
{
    /// <summary>
    /// Fills in the fields every enemy type shares. Attack range 4 and attack speed 1.5 are
    /// defaults that some types overwrite after the call.
    /// </summary>
    static T Data<T>(EnemySubtype subtype, EnemyQuality quality, int health, float speed, int minScore, int maxScore,
        string skin, Color color) where T : EnemyData
    {
        // nonPublic lets this use a parameterless constructor that is not public.
        var data = (T)Activator.CreateInstance(typeof(T), nonPublic: true);
        data.Subtype = subtype;
        data.Quality = quality;
        data.Health = health;
        data.MovementSpeed = speed;
        data.MinScore = minScore;
        data.MaxScore = maxScore;
        data.SkinName = skin;
        data.DeathEffectColor = color;
        data.AttackRange = 4f;
        data.AttackSpeed = 1.5f;
        return data;
    }

    static void BuildEnemyData(GameObject root, ActionData actionData)
    {
        Color green = new Color(0.4f, 0.9f, 0.3f), blue = new Color(0.3f, 0.6f, 1f), red = new Color(1f, 0.3f, 0.3f);

        // Columns are health, speed and the score range; for example, Blue walks at 1.5 and is
        // worth 20 to 40.
        var common = new[]
        {
            Data<EnemyCommonData>(EnemySubtype.Green, EnemyQuality.Easy, 1, 1.2f, 10, 30, "green", green),
            Data<EnemyCommonData>(EnemySubtype.Blue, EnemyQuality.Easy, 1, 1.5f, 20, 40, "blue", blue),
            Data<EnemyCommonData>(EnemySubtype.Red, EnemyQuality.Medium, 2, 1.2f, 30, 50, "red", red),
            Data<EnemyCommonData>(EnemySubtype.GreenShield, EnemyQuality.Medium, 2, 1.2f, 30, 50, "green", green),
            Data<EnemyCommonData>(EnemySubtype.BlueShield, EnemyQuality.Hard, 2, 1.5f, 40, 60, "blue", blue),
        };
        foreach (var data in common)
        {
            // This depends on the shielded subtypes sitting at or after GreenShield in
            // EnemySubtype; in this table it marks the last two.
            data.UseShield = data.Subtype >= EnemySubtype.GreenShield;
            // Every entry gets a shield skin name, even unshielded ones, for example
            // "green_shield".
            data.ShieldedSkinName = data.SkinName + "_shield";
        }

        // Overrides the defaults: attack range 6 instead of 4, attack speed 4 instead of 1.5, and
        // a charge range of 13.
        var charger = Data<EnemyChargerData>(EnemySubtype.Red, EnemyQuality.Medium, 1, 1f, 40, 60, "charger", red);
        charger.ChargeRange = 13f;
        charger.ChargeTime = 1.2f;
        charger.AttackRange = 6f;
        charger.AttackSpeed = 4f;

        var flyer = Data<EnemyFlyerData>(EnemySubtype.Blue, EnemyQuality.Medium, 1, 1.3f, 40, 60, "flyer", blue);
        flyer.DazingTime = 1.2f;
        flyer.EnableSpawnSound = true;
        flyer.SpawnSound = AudioId.Monster_Flyer_Spawn;

        // Stops to charge once within 20 units of the kitty's row, well up the screen.
        var destroyer = Data<EnemyDestroyerData>(EnemySubtype.Red, EnemyQuality.Hard, 2, 1f, 80, 120, "destroyer", red);
        destroyer.AttackRange = 20f;
        destroyer.ChargeDuration = 2f;
        destroyer.ChargeSound = AudioId.Monster_Destroyer_Charge;
        destroyer.AttackDuration = 1f;
        destroyer.AttackSound = AudioId.Monster_Destroyer_Attack;

        // Slowest and toughest: speed 0.8 (about 2.9 units a second) and 3 health.
        var barrier = Data<EnemyBarrierData>(EnemySubtype.None, EnemyQuality.Medium, 3, 0.8f, 50, 70, "barrier", green);
        barrier.ImmuneToRenlaniaAttack = true;
        barrier.EnableSpawnSound = true;
        barrier.SpawnSound = AudioId.Monster_Barrier_Spawn;

        // It spawns three Green Common enemies with a spreading coefficient of 1.
        var splitter = Data<EnemySplitterData>(EnemySubtype.Green, EnemyQuality.Medium, 2, 1f, 40, 60, "splitter", green);
        splitter.spawnType = EnemyType.Common;
        splitter.spawnSubType = EnemySubtype.Green;
        splitter.spawnAmount = 3;
        splitter.spreadingCoefficient = 1f;

        // The bonus ball is worth 0 to 10.
        var cola = Data<EnemyKittyColaBallData>(EnemySubtype.Bonus, EnemyQuality.Bonus, 1, 1f, 0, 10, "cola", new Color(0.6f, 0.3f, 0.1f));
        cola.ImmuneToRenlaniaAttack = true;
        cola.DeathSound = AudioId.Meoki_Got_Cola_VO;

        // Each list goes into a helper component on the root and into the ActionData field of the
        // same name.
        Set(actionData,
            ("commonSubtypeData", Add<EnemyCommonDataHelper>(root, ("commonSubtypeData", common))),
            ("chargerSubtypeData", Add<EnemyChargerDataHelper>(root, ("chargerSubtypeData", new[] { charger }))),
            ("flyerSubtypeData", Add<EnemyFlyerDataHelper>(root, ("flyerSubtypeData", new[] { flyer }))),
            ("destroyerSubtypeData", Add<EnemyDestroyerDataHelper>(root, ("destroyerSubtypeData", new[] { destroyer }))),
            ("barrierSubtypeData", Add<EnemyBarrierDataHelper>(root, ("barrierSubtypeData", new[] { barrier }))),
            ("splitterSubtypeData", Add<EnemySplitterDataHelper>(root, ("splitterSubtypeData", new[] { splitter }))),
            ("kittyColaBallSubtypeData", Add<EnemyKittyColaBallDataHelper>(root, ("kittyColaBallSubtypeData", new[] { cola }))));
    }

    /// <summary>
    /// Prefabs are built under the inactive holder; the pool creators go under parent.
    /// </summary>
    static (EnemyCommon common, EnemyCharger charger, EnemyFlyer flyer, EnemyDestroyer destroyer, EnemyBarrier barrier,
        EnemySplitter splitter, EnemyKittyColaBall cola) BuildPools(Transform parent, Transform holder, ActionRoot root,
        BoxCollider2D spawnPoint, Canvas canvas, Transform effectsLayer, WarningElement warning)
    {
        var pools = Builder.Obj("pools", parent);
        // Each pool object is named after its pool, such as "ArrowPool". A null container is
        // passed for world objects, and UI elements are given the effects layer.
        void Pool(ObjectPoolName name, APoolable prefab, int capacity, Transform container = null) =>
            Add<ObjectPoolCreator>(Builder.Obj(name + "Pool", pools.transform),
                ("prefab", prefab), ("name", name), ("initCapacity", capacity), ("root", root), ("container", container));

        var arrow = Builder.Obj("Arrow", holder);
        arrow.AddComponent<BoxCollider2D>().size = new Vector2(0.25f, 1.2f);
        var model = Builder.Obj("model", arrow.transform);
        Pool(ObjectPoolName.Arrow, Add<Arrow>(arrow, ("speed", 0.5f), ("model", model.transform),
            ("trail", model.AddComponent<TrailRenderer>())), 5);

        var particle = Builder.Obj("EnemyKillParticle", holder);
        Pool(ObjectPoolName.EnemyKillParticle, Add<EnemyKillParticle>(particle,
            ("particleSys", Effect("particleSys", particle.transform, 0.5f)),
            ("particlesWithDynamicColor", new[] { Effect("drops", particle.transform, 0.5f) })), 5);

        var combo = Builder.Ui("ComboElement", holder, 400, 200).gameObject;
        var background = Builder.Image("background", combo.transform, "combo_back", 400, 200);
        Pool(ObjectPoolName.ComboElement, Add<ComboElement>(combo, ("canvasGroup", combo.AddComponent<CanvasGroup>()),
            ("background", background),
            ("comboCountTextField", Builder.Text("comboCountTextField", background.transform, "", -100, 0)),
            ("comboScoreTextField", Builder.Text("comboScoreTextField", background.transform, "", 100, 0)),
            ("comboText", Builder.Text("comboText", background.transform, "COMBO", 0, 60).gameObject),
            ("showTime", 1.2f), ("canvas", canvas)), 2, effectsLayer);

        Pool(ObjectPoolName.WarningElement, warning, 2, effectsLayer);

        // One shared step curve goes 0.4, 1.2, 0.4 over a step and averages about 0.8. Each step
        // lasts 0.5 seconds.
        var curve = new AnimationCurve(new Keyframe(0f, 0.4f), new Keyframe(0.5f, 1.2f), new Keyframe(1f, 0.4f));
        T Enemy<T>(string name, float width, float height, string loop, params (string, float)[] animations) where T : AEnemy
        {
            var go = Builder.Obj(name, holder);
            // The tag is set on the prefab, so every pooled clone carries it.
            go.tag = "Enemy";
            go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            var skeleton = Skeleton("skeleton", go.transform, name, new[] { "root" }, loop, animations);
            return Add<T>(go, ("skeleton", skeleton), ("spawnBoxCollider2D", spawnPoint), ("stepCurve", curve),
                ("stepsDuration", 0.5f), ("speedDelta", 0.075f));
        }

        // A null loop leaves the skeleton without a starting animation; only the barrier and the
        // cola ball loop "idle".
        var common = Enemy<EnemyCommon>("EnemyCommon", 1.4f, 1.4f, null, ("move", 0.5f), ("death", 0.3f));
        Set(common, ("shieldEffect", Effect("shieldEffect", common.transform, 0.5f)));
        var charger = Enemy<EnemyCharger>("EnemyCharger", 1.5f, 1.5f, null, ("move", 0.5f), ("death", 0.3f));
        Set(charger, ("stunOnSpawnDuration", 0.5f));
        var flyer = Enemy<EnemyFlyer>("EnemyFlyer", 1.4f, 1.4f, null, ("stun", 1.2f), ("move", 0.5f), ("death", 0.3f));
        var destroyer = Enemy<EnemyDestroyer>("EnemyDestroyer", 1.6f, 1.6f, null,
            ("move", 0.6f), ("fire", 0.4f), ("charge", 0.3f), ("death", 0.4f));
        var laser = Builder.Obj("particles", destroyer.transform).transform;
        Set(destroyer, ("particles", Add<LaserBeamParticle>(laser.gameObject, ("shotParticles", Effect("shotParticles", laser, 1f)),
            ("chargeParticles", Effect("chargeParticles", laser, 2f)), ("displacement", new Vector2(0, -1f)))));
        var barrier = Enemy<EnemyBarrier>("EnemyBarrier", 3f, 1f, "idle", ("idle", 1f), ("death", 0.3f));
        var splitter = Enemy<EnemySplitter>("EnemySplitter", 1.6f, 1.6f, null, ("move", 0.5f), ("death", 0.3f));
        var cola = Enemy<EnemyKittyColaBall>("EnemyKittyColaBall", 1.2f, 1.2f, "idle", ("idle", 0.8f), ("death", 0.3f));

        // Pools are made only after every prefab, including the destroyer's laser, is complete.
        Pool(ObjectPoolName.EnemyCommon, common, 10);
        Pool(ObjectPoolName.EnemyCharger, charger, 3);
        Pool(ObjectPoolName.EnemyFlyer, flyer, 3);
        Pool(ObjectPoolName.EnemyDestroyer, destroyer, 2);
        Pool(ObjectPoolName.EnemyBarrier, barrier, 2);
        Pool(ObjectPoolName.EnemySplitter, splitter, 2);
        Pool(ObjectPoolName.KittyColaBall, cola, 1);
        return (common, charger, flyer, destroyer, barrier, splitter, cola);
    }
}
