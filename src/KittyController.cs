/*
 * Controls the kitty's shooting, health, death, revival and ultimate attack. Holding the pointer
 * deploys a pooled arrow at the bow bone and keeps it following the bow every frame. Releasing
 * fires it and starts a cooldown, and the last cooldownAnimTime seconds of that cooldown animate
 * the arrow bone back to full scale. Kill runs once per life and raises game-over and tracking
 * events. Resurect, triggered by ActionResume, restores health and clears enemies without score.
 * isTempImmortal, shared by revival and the ultimate, blocks both damage and Kill.
 */
using UnityEngine;
using Spine.Unity;

 using DG.Tweening;
using Spine;

[RequireComponent(typeof(KittyAim))]
public class KittyController : MonoBehaviour
{

    [SerializeField]
    SkeletonAnimation kittySkeleton;

    [SerializeField]
    private ParticleSystem resurectionEffect;
    [SerializeField]
    private ParticleSystem ultimateEffect;
    [SerializeField]
    private ParticleSystem destroyerDeathEffect;
    
	[Header("Arrow")]
    [SpineBone(dataField: "skeletonAnimation")]
    [SerializeField]
    string bowBoneName;
    [SpineBone(dataField: "skeletonAnimation")]
    [SerializeField]
    string arrowBoneName;

    [Header("Animation")]
    [SpineAnimation(dataField: "skeletonAnimation"),
     SerializeField]
    public string idleAnimName = "Idle";
    [SpineAnimation(dataField: "skeletonAnimation"),
     SerializeField]
    public string stringAnimName = "String";
    [SpineAnimation(dataField: "skeletonAnimation"),
     SerializeField]
    public string deathAnimName = "String";
    
    /// <summary>
    /// Length in seconds of the reload animation that ends the shooting cooldown.
    /// </summary>
    float cooldownAnimTime = 0.2f;

    KittyAim kittyAim;
    Bone arrowBone;
    Bone bowBone;
    Arrow currentArrow;

    bool canShoot;

    Tween arrowReloadTween;

    /// <summary>
    /// Set from health in Awake and Resurect, and set false by Kill.
    /// </summary>
    public bool IsAlive
    {
        get;
        set;
    }

    /// <summary>
    /// A property block tints the mesh through _Color without changing the shared material.
    /// </summary>
    MaterialPropertyBlock kittyMaterialBlock; 
    MeshRenderer kittyMesh;
    bool isMouseDown;
    bool isArrowDeployed;
    bool isTempImmortal;
	int health;

    int revivedThisSession;
    float defaultAnimScale = 0f;

    void Awake()
    {
        // Game.Roots.ActionRoot must be set before this runs, since it is dereferenced here and
        // again for the starting health.
        Game.Roots.ActionRoot.Kitty = this;
        revivedThisSession = 0;
        kittyAim = GetComponent<KittyAim>();

        kittyMesh = kittySkeleton.GetComponent<MeshRenderer>();
        kittyMaterialBlock = new MaterialPropertyBlock();
        kittyMaterialBlock.SetColor("_Color", Color.white);
        kittyMesh.SetPropertyBlock(kittyMaterialBlock);

        resurectionEffect.Stop(true);
        ultimateEffect.Stop(true);
        destroyerDeathEffect.Stop(true);

        bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
        arrowBone = kittySkeleton.Skeleton.FindBone(arrowBoneName);
       
        health = Game.Roots.ActionRoot.Data.KittyStartingHealth;
        IsAlive = health > 0;

        Game.Events.KittyActiveOrRevived.Invoke();

        canShoot = true;
        defaultAnimScale = kittySkeleton.timeScale;

        Game.InputHandler.OnDownSignal.Listen(OnMouseDown);
        Game.InputHandler.OnUpSignal.Listen(OnMouseUp);

        Game.Events.ActionResume.Listen(Resurect);
    }

    public void FakeAim(Vector2 dirr)
    {
        kittyAim.FakeAim(dirr);
    }

    public int GetRevivesAmountForThisSession()
    {
        return revivedThisSession;
    }

    public void FillSkeleton(Color pColor, float pDuration)
    {
         kittyMaterialBlock.SetColor("_Color", Color.white);

        // Only the red channel is tweened, and it is written to all three channels, so the tint
        // stays greyscale; Color.black fades from white to black. The block is pushed to the mesh
        // on each update so the change shows.
        DOTween.To(
            () => kittyMaterialBlock.GetColor("_Color").r,
            x => { kittyMaterialBlock.SetColor("_Color", new Color(x, x, x)); },
            pColor.r,
            pDuration)
            .OnUpdate(() => { kittyMesh.SetPropertyBlock(kittyMaterialBlock); });
    }

    void Update()
    {
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return;

        UpdateArrow();

        // Retrying every frame makes an arrow appear as soon as the cooldown ends while the
        // pointer is still held.
        if (isMouseDown)
            DeployArrow();
    }

    public void OnMouseDown(Vector3 point)
    {
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return;

        isMouseDown = true;
        DeployArrow();
    }

    public void OnMouseUp(Vector3 point)
    {
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return;

        isMouseDown = false;
        FireArrow();
    }

    private void DeployArrow()
    {
        // isArrowDeployed keeps a second arrow from being popped while one is already held.
        if (!canShoot || isArrowDeployed || !IsAlive)
            return;

        isArrowDeployed = true;

        currentArrow = Game.PoolManager.Pop<Arrow>(ObjectPoolName.Arrow);

        currentArrow.Initialize(bowBone.GetWorldPosition(kittySkeleton.transform), kittyAim.GetBowDir());

        SetAnimation(stringAnimName, false, defaultAnimScale * 2);

        // The skeleton's own arrow bone is shrunk on deploy, and AnimateArrowReload scales it back
        // to 1 near the end of the following cooldown.
        arrowBone.ScaleX = 0.5f;
        arrowBone.ScaleY = 0f;

        // Cancels a reload animation still running so it cannot override the shrunk scale.
        arrowReloadTween.Kill();
    }

    public void UpdateArrow()
    {
        if (!canShoot || currentArrow == null || !IsAlive)
            return;

        currentArrow.Follow(bowBone.GetWorldPosition(kittySkeleton.transform), kittyAim.GetBowDir());
    }

    private void FireArrow()
    {
        if (!canShoot || currentArrow == null || !IsAlive)
            return;

        isArrowDeployed = false;
        currentArrow.Fire(kittyAim.GetBowDir());
        // Clearing the reference stops UpdateArrow from moving the fired arrow and lets the next
        // deploy pop a new one.
        currentArrow = null;
        SetAnimation(idleAnimName, true);

        canShoot = false;
        // Both timers run on the Common layer. With a cooldown of 0.5, the reload animation starts
        // at 0.3 s and ends as shooting is re-enabled at 0.5 s.
        Game.TimerManager.Start(Game.Roots.ActionRoot.Data.KittyShootCooldown, OnCooldownEnded).SetLayer(TimeScaleLayer.Common);
        Game.TimerManager.Start(Game.Roots.ActionRoot.Data.KittyShootCooldown - cooldownAnimTime, AnimateArrowReload).SetLayer(TimeScaleLayer.Common);

        Game.Events.KittyShooted.Invoke();
        Game.AudioManager.PlaySound(AudioId.Renlania_Shoot_Bow_VO);
    }

    private void OnCooldownEnded()
    {
        canShoot = true;
    }

    private void AnimateArrowReload()
    {
        arrowReloadTween = DOTween.Sequence()
            .Append(DOTween.To(() => arrowBone.ScaleY, x => arrowBone.ScaleY = x, 1, cooldownAnimTime).SetEase(Ease.OutBack))
            .Join(DOTween.To(() => arrowBone.ScaleX, x => arrowBone.ScaleX = x, 1, cooldownAnimTime).SetEase(Ease.OutBack));
    }

    public void PlayDestroyerDeathEffect()
    {
        destroyerDeathEffect.Play(true);
        FillSkeleton(Color.black, Game.Roots.ActionRoot.Data.ShowReviveDelay);
    }

    public void TakeDamage(AEnemy enemy) {
        if (isTempImmortal) { return; }
		if (Game.Roots.ActionRoot.DebugSettings.IsImmortal) { return; }

        if (!IsAlive)
            return;
            
		// Each hit removes one point; a starting health of 3 dies on the third hit.
		health -= 1;

		if (health <= 0)
		{
			Kill(enemy);
		}
    }

    public void Kill(AEnemy enemy = null) {
        if (isTempImmortal) { return; }
		if (Game.Roots.ActionRoot.DebugSettings.IsImmortal) { return; }

        if (!IsAlive)
            return;

        // Cleared before any event fires, so handlers and later calls see the kitty as dead and
        // Kill runs only once per life.
        IsAlive = false;

		Game.Events.KittyWasDamaged.Invoke();

        // A Destroyer kill plays its own effect and fades the skeleton to black over
        // ShowReviveDelay; any other death plays the death animation.
        if (enemy != null && enemy.EnemyData.Type == EnemyType.Destroyer)
        {
            PlayDestroyerDeathEffect();
        } else {
            kittySkeleton.AnimationName = deathAnimName;
        }

        Game.AudioManager.PlaySound(AudioId.Renlania_Defeated_VO);
        Game.Events.ActionGameOver.Invoke();
        Game.Tracking.BlobKiller.Send(enemy);
        Game.Tracking.HasRenlaniaWhenDead.Send(Game.Settings.ColaAmount > 0);
        Game.Settings.SessionsPlayed = Game.Settings.SessionsPlayed + 1;
        Game.Tracking.WaveKiller.Send(Game.Roots.ActionRoot.SpawnManager.CurrentWave.Index);
        Game.Tracking.BlockKiller.Send(Game.Roots.ActionRoot.SpawnManager.CurrentBlockIndex);
    }

    void Resurect()
    {
        revivedThisSession++;

        isTempImmortal = true;

        resurectionEffect.Play(true);
        // Clears enemies with combo and score forbidden, so the revive earns no points.
        Game.Roots.ActionRoot.SpawnManager.KillAll(
            ComboAllowedCheck.forbidCombo,
            ScoreCheck.forbidAddScore,
            EnemyRenlaniaImmunityCheck.respectImmunity);
        Game.AudioManager.PlaySound(AudioId.Kitty_Revive);

        FillSkeleton(Color.white, 0.3f);
        kittySkeleton.AnimationName = idleAnimName;

        health = Game.Roots.ActionRoot.Data.KittyStartingHealth;
        IsAlive = health > 0;
        Game.Events.KittyActiveOrRevived.Invoke();
        Game.Events.KittyRevived.Invoke();

        this.canShoot = true;

        Game.TimerManager.Start(1f, () => {
            isTempImmortal = false;
        }, TimeScaleLayer.Common);
    }

    /// <summary>
    /// Returns the ultimate effect's duration in seconds; every timing below is a fraction of it.
    /// </summary>
    public float UltimateAttack()
    {
        isTempImmortal = true;
        PlayUltimateAttackSound();

        // Enemies slow to 5% speed during the effect and return to full speed over 0.5 s when the
        // timer fires.
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 0.05f);

        ultimateEffect.Play(true);

        // Example: a 2 s effect shakes the camera for 0.14 s and zooms in by 0.7 over 0.08 s, both
        // after 0.46 s, then zooms back out by 0.7 over 0.05 s.
        Camera.main.DOShakePosition(0.07f * ultimateEffect.main.duration, 0.5f, 15, 90, true).SetDelay(0.23f * ultimateEffect.main.duration);
        Camera.main.DOOrthoSize(-0.7f, 0.04f * ultimateEffect.main.duration).SetRelative(true).SetDelay(0.23f * ultimateEffect.main.duration).OnComplete(() => {
            Camera.main.DOOrthoSize(0.7f, 0.025f * ultimateEffect.main.duration).SetRelative(true);
        });

        // At 20% of the duration, 0.4 s for a 2 s effect, the kitty can shoot again and loses
        // immunity, and enemies are killed with score and combo allowed.
        Game.TimerManager.Start(0.2f * ultimateEffect.main.duration, () =>
        {
            this.canShoot = true;
            isTempImmortal = false;
            Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, 0.5f);
            Game.AudioManager.PlaySound(AudioId.Renlania_Attack_Effect);
            Game.Roots.ActionRoot.SpawnManager.KillAll(
                ComboAllowedCheck.allowComboNoText,
                ScoreCheck.allowAddScore,
                EnemyRenlaniaImmunityCheck.respectImmunity);

        }, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Unscaled);

        return (ultimateEffect.main.duration);
    }

    private void PlayUltimateAttackSound()
    {
        Game.AudioManager.PlaySound(AudioId.Meoki_Attack_VO);
    }

    private void SetAnimation(string animationName, bool loop = false, float timeScale = -1)
    {
        // -1 means no explicit scale was given, so the skeleton's original time scale is used.
        if (timeScale == -1)
        {
            timeScale = defaultAnimScale;
        }

        kittySkeleton.state.SetAnimation(0, animationName, loop).TimeScale = timeScale;
    }

    /// <summary>
    /// Plays the pull animation and forwards to KittyAim but skips the deploy and fire logic, so no
    /// arrow is created.
    /// </summary>
    public void FakePointerDown(Vector3 point)
    {
        SetAnimation(stringAnimName);
        kittyAim.OnPointerDown(point);
    }

    public void FakePointerUp(Vector3 point)
    {
        SetAnimation(idleAnimName, true);
        kittyAim.OnPointerUp(point);
    }
}
