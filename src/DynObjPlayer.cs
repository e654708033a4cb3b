/*
 * Controls the player. StartMove draws tap points instead of ending the phase, and
 * InputToOperation then moves to the chosen tile, spends a turn point or a warp point, and ends
 * the phase. SaveState and LoadState keep position, lives, turn points and remaining warps per
 * turn, and LoadState rebuilds the corpse and the tap points from them. Stun and color change lead
 * to AddDie, while death and reaching the exit set the game status. Idle animations run through a
 * small PlayerStatusAnimation state machine.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Игрок.
/// </summary>
public class DynObjPlayer : DynObjBasic {

	public int WarpPoints; //кол-во ходов для перемещения
	int WarpPointsLeft; //кол-во ходов для перемещения
	private TapPointManager TPM;

	Dictionary<int, Vector3> SaveTransforms =new Dictionary<int, Vector3>();
	Dictionary<int, float> SaveLifes =new Dictionary<int, float>();
	Dictionary<int, int> SaveTurnPoint =new Dictionary<int, int>();
	Dictionary<int, int> SaveBackTp =new Dictionary<int, int>();

	public Transform CorpsPref;
	Transform Corps;
	public Transform DiePref;

	#region animation
	int modifOp; //модификатор выпадания нужной анимации
	string curOp="walk";
	PlayerStatusAnimation PSA = PlayerStatusAnimation.none;
	#endregion



	public override void baseInit(){
		TPM =gameObject.GetComponent<TapPointManager>();
		WarpPointsLeft=WarpPoints;
	}

	public override void SaveState(int turn){
		SaveTransforms[turn]=gameObject.transform.position;
		SaveLifes[turn]=Lifes;
		SaveTurnPoint[turn]=TurnPoint;
		// Saves WarpPointsLeft, so a rewind gives back the warps used after that turn.
		SaveBackTp[turn]=WarpPointsLeft;

	}

	public override void LoadState(int turn){
		transform.position=SaveTransforms[turn];
		Lifes=SaveLifes[turn];
		// CheckCorpse runs after Lifes is restored, so loading a turn before a death removes the
		// corpse, and loading a turn after one shows it.
		CheckCorpse();
		TurnPoint=SaveTurnPoint[turn];		
		WarpPointsLeft=SaveBackTp[turn];
		
		// Old tap points are hidden before ReDrawDots shows new ones for the restored warp count.
		TPM.HideTapPoints();
		ReDrawDots();
		
	}

	public void ReDrawDots(){
		// Tap points come from the saved positions by turn and WarpPointsLeft, so warping backwards
		// can only reach saved spots.
		TPM.ActiveTapPoints(SaveTransforms,WarpPointsLeft);
	}

	public void InputToOperation(Vector3 moveTo, int turnsBack){
		TPM.HideTapPoints();
		// A turnsBack of 0 is a normal step that costs a turn point; any other value is a warp
		// that costs a warp point.
		if(turnsBack==0){
			this.AddSelfToTile(moveTo);
			TurnPointLeft--;
		}else{
			this.AddSelfToTile(moveTo);
			WarpPointsLeft--;
		}
		CallBackEndPhase();
	}
	
	public override void OnStart_Die(){
		Transform Tr =PoolManager.Pools["Effects"].Spawn(DiePref);
		Tr.position=transform.position+new Vector3(0,1f,0);
		Tr.GetComponent<ParticlesEffectRunner>().Play();

		CheckCorpse();
		AR.SetAnimPos(new Vector3(0,-10,0));
		
	}
	public void CheckCorpse(){
		if(Lifes>0){
			SelectRandomIdleAnimation();
			if(PoolManager.Pools["Corps"].IsSpawned(Corps))
				PoolManager.Pools["Corps"].Despawn(Corps);
		}else{
			if(!PoolManager.Pools["Corps"].IsSpawned(Corps)){ 
				Corps =PoolManager.Pools["Corps"].Spawn(CorpsPref);
				Corps.position=transform.position;
			}
		}
	}
	
	public override void StartTurn(){
		Debug.Log("Player start turn");
		TurnPointLeft=TurnPoint;
		CallBackEndPhase();
	}


	public override void StartMove(){
		Debug.Log("ReDrawDots by start turn");
		ReDrawDots();
	}

	#region Animations
	public override void SelectRandomIdleAnimation(){
		int op =Random.Range(0,7);
		// A state change is rolled when op is above 5-modifOp: 1 in 7 with modifOp 0, and 3 in 7
		// once modifOp has been set to 2.
		if(op>5-modifOp){
			modifOp=0;
			if(PSA==PlayerStatusAnimation.fly){
				AR.AnimObject("unup");
				curOp="basic_pause";
				PSA =PlayerStatusAnimation.none;
				modifOp=2;
			}else if(PSA==PlayerStatusAnimation.sit){
				// A sitting player stands up half the time and otherwise turns sad; a sad player
				// goes back to plain sitting.
				int newOp = Random.Range(0,2);
				
				if (newOp==0){
					AR.AnimObject("sit_end");
					curOp="basic_pause";
					PSA =PlayerStatusAnimation.none;
					modifOp=2;
				}else{
					AR.AnimObject("sit_sad");
					curOp="sit_sad_sigh";
					PSA =PlayerStatusAnimation.sit_sad;
				}
			}else if(PSA==PlayerStatusAnimation.sit_sad){
				AR.AnimObject("sit_un_sad");
				curOp="sit_blink";
				PSA =PlayerStatusAnimation.sit;
			}else if(PSA==PlayerStatusAnimation.none){
				// From standing still, 0 or 1 (half the rolls) flies up, 2 sits down and 3 starts
				// walking.
				int newOp = Random.Range(0,4);
				if(newOp<2){
					AR.AnimObject("up");
					curOp="fly";
					PSA =PlayerStatusAnimation.fly;
				}else if(newOp==2){
					AR.AnimObject("sit_start");
					curOp="sit_blink";
					PSA =PlayerStatusAnimation.sit;
				}else{
					AR.AnimObject("walk_start");
					curOp="walk";
					PSA =PlayerStatusAnimation.walk;
					modifOp=2;
				}
			}else if(PSA==PlayerStatusAnimation.walk){
				AR.AnimObject("walk_end");
				curOp="basic_pause";
				PSA =PlayerStatusAnimation.none;
				modifOp=2;
			}
			
		}else{
			// Without a change, curOp repeats unless rnd in 0..9 is above countOps. With the
			// default of 10 that never happens; while sitting or sad it happens 7 times in 10, and
			// the pause variant is swapped in.
			int countOps=10;
			string def=curOp;
			string newIdleCurOp="";
			int rnd=Random.Range(0,10);
			
			switch(PSA){
			case PlayerStatusAnimation.walk:
				
				break;
				
			case PlayerStatusAnimation.none:
			case PlayerStatusAnimation.fly:
				break;
				
			case PlayerStatusAnimation.sit:
				countOps=2;
				newIdleCurOp="sit_pause";
				break;
				
			case PlayerStatusAnimation.sit_sad:
				countOps=2;
				newIdleCurOp="sit_sad_pause";
				break;
				
			}
			if(countOps<rnd){
				def=newIdleCurOp;
			}
			AR.AnimObject(def);
			
		}
		StartCoroutine(RepeatRandomAnim());
	}
	#endregion
	
	
	#region Move
	public override void OnEnd_MoveTo(bool flip){
		if (flip) {
			// Flipping mirrors the model by negating its z scale.
			transform.localScale=new Vector3(transform.localScale.x,transform.localScale.y,transform.localScale.z*(-1));
		}
		
		// After any move the idle state is reset, so the next idle call starts from none with
		// basic_pause.
		PSA =PlayerStatusAnimation.none;
		curOp="basic_pause";
		_CompliteCommand();
		
	}
	
	public override float BasicMove(GoType TypeMove, Vector3 fromVec, Vector3 toVec){
		// The player only runs plain walk tweens; any other type is ignored and takes 0 time.
		if (TypeMove == GoType.walk) {
			return	base.BasicMove (TypeMove,fromVec,toVec);
		}
		return 0;
	}
	
	public override float BasicMove(GoType TypeMove, Vector3 fromVec, Vector3 toVec,float SpeedModif){
		if (TypeMove == GoType.walk) {
			return	base.BasicMove (TypeMove,fromVec,toVec,SpeedModif);
		}
		return 0;
	}
	#endregion
	
	public override void OnEnd_Die(){
		base.OnEnd_Die();
		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAA PLAYER DIE");
		GameController.instance.SetStatusGame (GameStatuses.Die);
	}
	
	void WinExit_OnStart(){
		
		AR.SetAnimPos(new Vector3(0,-10,0));
		GameController.instance.SetStatusGame (GameStatuses.Win);
	}
	
	public void addWinExit (){
		// Lifes is set to 1; when the queued timer starts, the sprite is hidden and the game
		// status becomes Win.
		Lifes = 1;
		AbstractGoTween attacked = Go.to(gameObject.transform,0.1f,new GoTweenConfig().startPaused());
		attacked.setOnCompleteHandler((AbstractGoTween c)=>{
			basicOnEnd();
		});
		attacked.setOnStartHandler((AbstractGoTween c)=>{			
			WinExit_OnStart();
		});
		AddCommand(attacked);
	}
	
	/// <summary>
	/// Instead of a stun counter, the player gets AddPause(timeBoom) followed by AddDie, the same
	/// AddDie that addChangeColor uses.
	/// </summary>
	public override void SetStun(float timeBoom,Vector3 Vec){
		AddPause(timeBoom);
		AddDie();
	}
	
	
	public override void addChangeColor(){
		AddDie();
	}
}
