/*
 * Plays a pooled enemy-death effect at a given position, tints the particle systems listed as
 * dynamic-color with the given color, and returns itself to the pool once the main system's
 * duration has elapsed.
 */
using Assets.Scripts.Utils.ExtensionMethods;
using System.Linq;
using UnityEngine;

public class EnemyKillParticle : APoolable
{

    [SerializeField] private ParticleSystem particleSys;
    [SerializeField] private ParticleSystem[] particlesWithDynamicColor;
    
    public void Init(Vector2 pos, Color color)
    {
        particleSys.Play();
        transform.MoveTo(pos);
        
        particlesWithDynamicColor.ToList().ForEach(p =>
        {
            p.startColor = color;
        });
        
        Game.TimerManager.Start(particleSys.main.duration, ReturnToPool);
    }
    
    public override void OnPop()
    {
        gameObject.SetActive(true);
        base.OnPop();
    }
    
    public override void OnReturnedToPool()
    {
        
    }
}
