/*
 * A collectible star whose lives and sprite offset are saved per turn. Collect sets lives to 0 at
 * once and queues a timer as long as the Flip animation, which plays Flip. At the end of that
 * timer the star is counted, the sprite is hidden and a collect effect plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynObjStars : DynObjBasic {
	public Transform CollectStarPref;
	
	public override void SelectRandomIdleAnimation(){
		int op = Random.Range(0,7);
		// Only op 1 out of 0..6 flips, so about 1 idle call in 7 plays Flip.
		if(op==1){
			AR.AnimObject("Flip");
		}else{
			AR.AnimObject("WaitSec");
		}
		StartCoroutine(RepeatRandomAnim());
	}
	

	Dictionary<int, float> SaveLifes =new Dictionary<int, float>();
	Dictionary<int, Vector3> SaveTransformsAR =new Dictionary<int, Vector3>();

	public override void SaveState(int turn){
		SaveTransformsAR[turn]= AR.GetAnimPos();
		SaveLifes[turn]=Lifes;
	}

	public override void LoadState(int turn){
		Lifes=SaveLifes[turn];
		// Restoring the saved offset brings a collected star back from its hidden position at y
		// -10.
		AR.SetAnimPos(SaveTransformsAR[turn]);
		if(Lifes>0){
			SelectRandomIdleAnimation();
		}
		
	}
	
	
	void OnEnd_Collect(){
		GameController.instance.CollectStar();
		AR.SetAnimPos(new Vector3(0,-10,0));
		
		Transform Tr =PoolManager.Pools["Effects"].Spawn(CollectStarPref);
		Tr.position=transform.position;
		ParticlesEffectRunner PER = Tr.GetComponent<ParticlesEffectRunner>();
		if(PER!=null){ 
			PER.Play();
		}else{
			Debug.LogError("ParticlesEffectRunner not found");
		}
		_CompliteCommand();
	}
	
	public float Collect(){
		Lifes=0;
		float Time =AR.GetAnimTime("Flip");
		AbstractGoTween attacked = Go.to(gameObject.transform,Time,new GoTweenConfig().startPaused());
		attacked.setOnCompleteHandler((AbstractGoTween c)=>{
			OnEnd_Collect();
		});
		attacked.setOnStartHandler((AbstractGoTween c)=>{
			basicOnStartAnim("Flip");
		});
		AddCommand(attacked);
		return Time;
	}
}
