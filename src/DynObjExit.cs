/*
 * A level exit that idles with a ring animation. ExitEnd plays a poof effect through a queued
 * command lasting the effect's clip length. Its two other timing queries report no delay.
 */
using UnityEngine;

public class DynObjExit : DynObjBasic {
	public Transform MagicPoof;
	
	public override void SelectRandomIdleAnimation(){
		AR.AnimObject("Ring");
	}

	public float GetTimeToBoomPre(){
		return 0f;
	}

	public float GoToExit(){
		return 0f;
	}

	public float ExitEnd(){
		Transform Tr =PoolManager.Pools["Effects"].Spawn(MagicPoof);
		Tr.position=transform.position;
		ParticlesEffectRunner PER = Tr.GetComponent<ParticlesEffectRunner>();
		float Len = PER.GetLenClip();
		AbstractGoTween attacked = Go.to(gameObject.transform,Len,new GoTweenConfig().startPaused());
		attacked.setOnCompleteHandler((AbstractGoTween c)=>{
			basicOnEnd();
		});
		
		attacked.setOnStartHandler((AbstractGoTween c)=>{			
			basicOnStartAnimP(PER);
		});
		AddCommand(attacked);
		return Len;
	}


}
