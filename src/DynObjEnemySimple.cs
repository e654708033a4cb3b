/*
 * Runs a red or purple enemy through the turn loop. SetType maps the object type to a color, a
 * life count and EnemyMove's axis order. StartTurn hands out move points unless the enemy is dead
 * or stunned, and StartMove steps one tile along EnemyMove's vector. Stun, color swap and fight
 * each pass AddCommand a paused tween with no tweened properties, used only as a timer; its
 * handlers play effects and then call _CompliteCommand or basicOnEnd. The stun counter is shared
 * by StartTurn, the Zzz effects in SAP and the idle animation picker.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Обычные враги
/// </summary>
public class DynObjEnemySimple : DynObjEnemyBasic {
	EnemyMove EM;
	string curOp="down";

	bool isFly = false;
	bool isSleep = false;
	int modifOp;

	public Transform ZzzPref;
	public List<ParticlesEffectRunner> SAP;

	public List<ColorType> DieColors=new List<ColorType>();
	public List<Transform> DieObj=new List<Transform>();
	public Dictionary<ColorType,Transform> DieObjs = new Dictionary<ColorType, Transform>();
	Transform Corps;
	public Transform FightPref;
	public Transform DiePrefPurpure;
	public Transform DiePrefRed;
	
	
	
	public override void baseInit(){
		EM = GetComponent<EnemyMove>();
		SetType();
		for(int i=0;i<DieColors.Count;i++){
			// DieObj is read with DieColors' index, so it needs at least as many entries; a
			// repeated color keeps the later prefab.
			DieObjs[DieColors[i]]=DieObj[i];
		}
	}



	public ColorType getColor(){
		return MonsterColor;
	}

	#region stun
	public override void LoadStunAnim(){
		for(int i = 0;i<SAP.Count;i++){
			SAP[i].ExternalStop();
		}
		SAP=new List<ParticlesEffectRunner>();
		addStunAnim(transform.position);
	}

	private void addStunAnim(Vector3 Vec){
		// One Zzz effect is spawned per remaining stun turn, 0.2 right and 2 up from Vec; for stun
		// 3 the start delays are 0, 0.3 and 0.6 seconds.
		for(int i=0;i<stun;i++){
			Transform PTr =PoolManager.Pools["Effects"].Spawn(ZzzPref);
			PTr.position=Vec+new Vector3(0.2f,2f,0f);
			SAP.Add(PTr.GetComponent<ParticlesEffectRunner>());
			SAP[SAP.Count-1].Play(0.3f*i,true);
		}
	}

	public void OnEnd_Stun(Vector3 Vec){
		addStunAnim(Vec);
		_CompliteCommand();
	}

	public override void SetStun(float timeBoom,Vector3 Vec){

		// With stun 3, the next two StartTurn calls lower it to 2 and 1 and skip the turn; the
		// third lowers it to 0 and the enemy gets its move points again.
		stun = 3;
		TurnPointLeft = 0;
		AbstractGoTween StunTw = Go.to(gameObject.transform,timeBoom,new GoTweenConfig().startPaused());
		StunTw.setOnCompleteHandler((c)=>{
			OnEnd_Stun(Vec);
		});
		AddCommand(StunTw);
	}

	public override bool getStuned(){
		if(stun>0){
			return true;
		}
		return false;
	}
	#endregion




	public override void SetType(){
		if (TypeObject == ObjectType.Enemy2) {
			MonsterColor=ColorType.Purpure;
			Lifes=3;
			EM.EnemeyPathfinding=MoveType.X_path;
		} else if(TypeObject == ObjectType.Enemy1) {
			MonsterColor=ColorType.Red;
			Lifes=2;
			EM.EnemeyPathfinding=MoveType.Z_path;
		}
	}

	public override void StartTurn(){
		if (Lifes <= 0) {
			TurnPointLeft=0;
			CallBackEndPhase();
			return;
		}
		colored=0;
		if(stun>0){
			stun--;
			// Each passing stun turn removes the newest Zzz effect, so the effects on screen match
			// the stun left.
			if(SAP.Count>0){
				SAP[SAP.Count-1].ExternalStop();
				SAP.RemoveAt(SAP.Count-1);
			}
			if(stun>0){
				TurnPointLeft=0;
				CallBackEndPhase();
				return;
			}
		}

		TurnPointLeft=TurnPoint;


		CallBackEndPhase();

	}

	public override void StartMove(){
		TurnPointLeft--;
		// The vector is zero when both tries are blocked or the game is decided, and then the
		// target is the enemy's own tile.
		Vector3 Vec3 =EM.GetMoveVector ();

		Vec3+=transform.position;
		AddSelfToTile(Vec3);
		CallBackEndPhase();
	}


	#region Animations
	public override void SelectRandomIdleAnimation(){
		if(stun>0){
			if(!isSleep){
				AR.AnimObject("sleep");
				isSleep=true;
			}else{
				int op = Random.Range(0,7);
				if(op>4){
					AR.AnimObject("sleep_end");
					isSleep=false;
				}else{
					AR.AnimObject("sleep_pause");
				}
			}
		}else{
			int op = Random.Range(0,7);
			// A change is rolled when op is above 5-modifOp: 1 in 7 with modifOp 0, 3 in 7 with 2,
			// and 5 in 7 with 4.
			if(op>5-modifOp){
				int newOp = Random.Range(0,5);
				if(newOp==0 || newOp==4){
					if(isFly){
						AR.AnimObject("down");
					}else{
						AR.AnimObject("jump");
						isFly=true;
					}
					modifOp=0;
					curOp="down";
				}else{
					if(newOp==1){
						curOp="idle";
						modifOp=0;
					}else if(newOp==2){
						curOp="sleep";
						modifOp=2;
					}else{
						curOp="surprised";
						modifOp=4;
					}
					// An airborne enemy plays unjump first, so the newly chosen curOp only shows
					// on a later call.
					if(isFly){
						AR.AnimObject("unjump");
						isFly=false;
					}else{
						AR.AnimObject(curOp);
					}
				}
				
			}else{
				AR.AnimObject(curOp);
			}
			
			
		}
		StartCoroutine(RepeatRandomAnim());
	}
	#endregion

	#region chenge color
	public override void ChangeColor(){
		// SetType also resets lives to the new type's full count (red 2, purple 3) and swaps the
		// axis order.
		if (TypeObject == ObjectType.Enemy1) {
			TypeObject = ObjectType.Enemy2;
			SetType();
		} else if(TypeObject == ObjectType.Enemy2) {
			TypeObject = ObjectType.Enemy1;
			SetType();
		}
		AR.changeLib();
	}
	
	private void ChangeColorEnd(){
		ChangeColor();
		_CompliteCommand();
	}
	public override void addChangeColor(){
		colored=1;
		AbstractGoTween attacked = Go.to(gameObject.transform,0.1f,new GoTweenConfig().startPaused());
		attacked.setOnCompleteHandler((c)=>{
			ChangeColorEnd();
		});	
		AddCommand(attacked);
		
	}
	#endregion

	#region Fight
	public void OnStart_Fight(ParticlesEffectRunner SAP){
		SAP.Play();
	}
	public override float AddFight(Vector3 Vec){
		Debug.Log("fight add to "+DebugId);
		
		Transform Tr =PoolManager.Pools["Effects"].Spawn(FightPref);
		Tr.position=Vec+new Vector3(0,2f,0);
		ParticlesEffectRunner SAP = Tr.GetComponent<ParticlesEffectRunner>();
		// The returned time is the effect's clip length, not the length of the 0.1-second timer.
		float Len = SAP.GetLenClip();
		AbstractGoTween attacked = Go.to(gameObject.transform,0.1f,new GoTweenConfig().startPaused());
		attacked.setOnCompleteHandler((AbstractGoTween c)=>{
			basicOnEnd();
		});
		

		attacked.setOnStartHandler((AbstractGoTween c)=>{

			OnStart_Fight(SAP);
		});
		AddCommand(attacked);

		return Len;
	}
	#endregion
	
	public override void CheckCorpse(){
		if(DieObjs.ContainsKey(MonsterColor)){
			// When alive, idling resumes and any corpse is despawned; when dead, one corpse of the
			// current color is spawned at this position.
			if(Lifes>0){
				SelectRandomIdleAnimation();
				if(PoolManager.Pools["Corps"].IsSpawned(Corps))
					PoolManager.Pools["Corps"].Despawn(Corps);
			}else{
				if(!PoolManager.Pools["Corps"].IsSpawned(Corps)){
					Corps =PoolManager.Pools["Corps"].Spawn(DieObjs[MonsterColor]);
					Corps.position=transform.position;
				}
			}
		}
	}
	
	public override void OnStart_Die(){
		Transform Tr;
		if (MonsterColor==ColorType.Purpure) {
			Tr=PoolManager.Pools["Effects"].Spawn(DiePrefPurpure);
		} else {
			Tr=PoolManager.Pools["Effects"].Spawn(DiePrefRed);
		}
		Tr.position=transform.position+new Vector3(0,1f,0);
		Tr.GetComponent<ParticlesEffectRunner>().Play();

		CheckCorpse();
		// Moving the sprite to y -10 hides the body while the death effect and the corpse show.
		AR.SetAnimPos(new Vector3(0,-10,0));
	}
}
