/*
 * Queues a colour-change step for a brush, timed by a spawned effect. Without isOld, a particle
 * effect is spawned at the brush and its clip length sets the tween duration. With isOld, an
 * animated effect is spawned, played as "boom" next to the brush, and despawned when the tween
 * ends. In both cases the tween's completion continues the command chain.
 */
using UnityEngine;

public class DynObjBrush : DynObjBasic {
    public Transform EffectT;
    public bool isOld=false;
    /// <summary>
    /// Holds the effect from the isOld branch so that _basicOnEnd can despawn it.
    /// </summary>
    private Transform Effect;
    public override void SelectRandomIdleAnimation()
    {
        AR.AnimObject("Ring");
    }
    public void _basicOnEnd(Vector3 modifVec, AnimationRunner2D AR2)
    {
        AR2.SetAnimPos(new Vector3(0, 0, 0));
        // Despawns only while the pool still reports the effect as spawned.
        if (PoolManager.Pools["Effects"].IsSpawned(Effect))
        {
            PoolManager.Pools["Effects"].Despawn(Effect);
        }
        _CompliteCommand();
    }
    public void _basicOnStartAnim(string AnimName, Vector3 modifVec, AnimationRunner2D AR2)
    {
        AR2.AnimObject(AnimName);
        AR2.SetAnimPos(modifVec);
    }
    public float GoToChangeColor(){
        if (!isOld)
        {
            Transform spawned = PoolManager.Pools["Effects"].Spawn(EffectT);
            spawned.position = transform.position;
            ParticlesEffectRunner PER = spawned.GetComponent<ParticlesEffectRunner>();
            float time = PER.GetLenClip();
            AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
            goTween.setOnCompleteHandler((c) => { basicOnEnd(); });
            goTween.setOnStartHandler((c) => { basicOnStartAnimP(PER); });
            AddCommand(goTween);
            return time;
        }else{
               
            Effect = PoolManager.Pools["Effects"].Spawn(EffectT);
            // Spawned 20 units below the brush; the start handler then moves its animation to 0.2
            // above the brush.
            Effect.position = transform.position - new Vector3(0, 20f, 0);
            AnimationRunner2D AR2 = Effect.GetComponent<AnimationRunner2D>();
            float time = AR2.GetAnimTime("boom");
            AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
            goTween.setOnCompleteHandler((c) => { _basicOnEnd(new Vector3(0, -0.2f, 0), AR2); });
            goTween.setOnStartHandler((c) => { _basicOnStartAnim("boom",transform.position + new Vector3(0, 0.2f, 0), AR2); });
            AddCommand(goTween);
            return time;
        }
      
    }

}
