/*
 * A pit that saves and restores its lives per turn and explodes in two stages in PitBoom. PitBoom
 * sets lives to 0 at once and queues a timer as long as the twooneTile animation. When that timer
 * ends, OnEnd_preBoom spawns a pooled boom effect, plays a sound and starts a second timer
 * directly with play(). When the second timer ends, the effect's offset is reset, the effect is
 * despawned and _CompliteCommand is called.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// FlawerPit
/// </summary>
public class DynObjPit : DynObjBasic {
    public Transform PitBoomPref;
	public ColorType PitColor=ColorType.Purpure;
    Dictionary<int, float> SaveLifes = new Dictionary<int, float>();

	public ColorType getColor(){
		return PitColor;
	}

    public override void SaveState(int turn)
    {
        SaveLifes[turn] = Lifes;
    }
    public override void LoadState(int turn)
    {
        // Throws KeyNotFoundException if SaveState never ran for that turn.
        Lifes = SaveLifes[turn];
        if (Lifes > 0)
        {
            SelectRandomIdleAnimation();
        }
    }

    public override void SelectRandomIdleAnimation()
    {
        AR.AnimObject("Base");
    }


    #region PitBoom

    public void _basicOnEnd(Transform Effect,AnimationRunner2D AR2)
    {
		// Resets the pooled effect's offset before it is despawned.
		AR2.SetAnimPos(new Vector3(0f, 0f, 0f));
		if (PoolManager.Pools["Effects"].IsSpawned(Effect)){
			PoolManager.Pools["Effects"].Despawn(Effect);
		}
      
        _CompliteCommand();
    }

    public void _basicOnStartAnim(string AnimName, Vector3 modifVec,AnimationRunner2D AR2)
    {
        AR2.AnimObject(AnimName);
        AR2.SetAnimPos(modifVec);
    }
	
    public void OnEnd_preBoom()
    {
		Transform Effect=PoolManager.Pools["Effects"].Spawn(PitBoomPref);
		AnimationRunner2D AR2 =Effect.GetComponent<AnimationRunner2D>();
		float Time = AR2.GetAnimTime("boom");
        AbstractGoTween goTw = Go.to(gameObject.transform, Time, new GoTweenConfig().startPaused());
        AudioController.Play(SoundList.Flower.ToString());

        goTw.setOnCompleteHandler((AbstractGoTween c) => {
            _basicOnEnd(Effect,AR2);
        });
		goTw.setOnStartHandler((AbstractGoTween c) => {
			_basicOnStartAnim("boom", transform.position+new Vector3(0,0.2f,0),AR2);
		});
		goTw.play();
	}

	public override float PitBoom()
	{
        Lifes = 0;

        float fix_Time = AR.GetAnimTime("twooneTile");
        AbstractGoTween goTw = Go.to(gameObject.transform, fix_Time, new GoTweenConfig().startPaused());

        goTw.setOnCompleteHandler((AbstractGoTween c) =>
        {
            OnEnd_preBoom();
        });

        goTw.setOnStartHandler((AbstractGoTween c) =>
        {
            basicOnStartAnim("twooneTile");
        });
        AddCommand(goTw);

        // Only the first stage's length is returned; the time of the boom animation is not
        // included.
        return fix_Time;
	}
	#endregion
}
