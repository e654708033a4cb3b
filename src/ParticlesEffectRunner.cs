/*
 * Plays every particle system under this object, optionally after a delay and with a sound from
 * AudioController, then returns the object to the "Effects" pool. In non-looping mode a poll every
 * half second despawns it once all systems have died; looping effects stay until ExternalStop.
 */
using UnityEngine;
using System.Collections;

public class ParticlesEffectRunner : MonoBehaviour {
	
	ParticleSystem[] PSys;
	
	public Transform ParticleSystemT;
	public SoundList PlaySound;
	private ParticleSystem MainPS;
	
	void Awake(){
		if(ParticleSystemT)
		{
			MainPS = ParticleSystemT.GetComponent<ParticleSystem>();
		}
		else
		{
			// Falls back to the particle system on this object itself.
			MainPS = particleSystem;
		}
		
		PSys = GetComponentsInChildren<ParticleSystem>();
	}
	
	public void Play(){
		Play(0f, false);
	}
	
	public void Play(bool isLoop){
		Play(0f, isLoop);
	}
	
	
	public void Play(float waitTime, bool isLoop){
		StartCoroutine(WaitStart(waitTime, isLoop));			
	}
	
	public void ExternalStop()
	{
		
		// Despawns before stopping the systems; looping effects reach the pool only through this
		// method.
		PoolManager.Pools ["Effects"].Despawn (transform);
		
		foreach(ParticleSystem pS in PSys){
			pS.Stop();
		}
	}
	
	public float GetLenClip(){
		return MainPS.duration;
	}
	
	IEnumerator WaitStart(float timeW, bool isLoop){
		yield return new WaitForSeconds(timeW);
		if(PlaySound != SoundList.None){
			AudioController.Play(PlaySound.ToString());	
		}	
		foreach(ParticleSystem pS in PSys){
			pS.Play();
		}
		if(!isLoop)
			StartCoroutine(WaitEndOfPS());
	}
	
	IEnumerator WaitEndOfPS(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			bool AllDie = true;
			foreach(ParticleSystem pS in PSys){
				if(pS.IsAlive(true)){
					AllDie = false;
				}
			}
			if(AllDie){
				PoolManager.Pools ["Effects"].Despawn (transform);
				break;
			}
		}
	}
}
