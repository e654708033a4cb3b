/*
 * Tracks the dynamic objects standing on one board tile and, once per phase, resolves what happens
 * among them as a timed chain of animations. Objects enter through addElem. They leave through
 * delElem, which only marks them until clearFromDel runs, and three dictionaries keyed by DebugId
 * are kept in step. RunAnimation first waits for the teleport flag on exit tiles.
 * RunAnimationBasic then passes a running time through the movement and fight, swatter, pit,
 * brush, gem, exit and boot steps, so each effect is paused until earlier ones finish, and finally
 * tells GameController that the phase has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileLogic : MonoBehaviour 
{
	/// <summary>
	/// A value of -1 makes RunAnimationBasic skip every interaction step and only report the end of
	/// the phase.
	/// </summary>
	public int 								idTile;
	public bool 							wall_top;
	public bool 							wall_down;
	public bool 							wall_right;
	public bool 								wall_left;
	/// <summary>
	/// Objects on the tile, keyed by their DebugId; inTypeGo and TimeToMove use the same keys and
	/// must gain and lose entries together with this map.
	/// </summary>
	public Dictionary <int, DynObjBasic> 	inDynObjBasics = new Dictionary <int, DynObjBasic>();
	
	/// <summary>
	/// Snapshot of the inDynObjBasics values, replaced by a new list on every add or removal rather
	/// than edited in place.
	/// </summary>
	public List <DynObjBasic> 				objInTile;
	public Dictionary <int, GoType>  		inTypeGo = new Dictionary <int, GoType>();
	/// <summary>
	/// Fixed duration used for an object whose movement kind is punch, instead of asking it to
	/// animate a walk.
	/// </summary>
	public Dictionary <int, float> 			TimeToMove = new Dictionary <int, float>();
	/// <summary>
	/// Ids waiting for clearFromDel; marking leaves the dictionaries untouched until that call.
	/// </summary>
	public List <int >  					MarkAsDelete = new List <int>();
	
	[HideInInspector]
	public TileType 						TypeTile = TileType.Normal;
	/// <summary>
	/// Exit tiles hold back their animation in RunAnimation until allLogicInTPInDone turns true.
	/// </summary>
	public bool 							isTPexit;
	public int 								idTPin;
	/// <summary>
	/// Incremented on add, but resynced from the dictionary count in clearFromDel.
	/// </summary>
	public int 								countObj;
	public bool 							allLogicInTPInDone = false;
	
	private int 							indexer = 0; // debug
	public bool 							isReadyDel = false;
	
	//для замены на скриптованные паттерны в анимации
	private float fightPause = 0.7f;
	
	/// <summary>
	/// True when the tile holds any object or is a teleport exit, even if none of the held objects
	/// has lives left.
	/// </summary>
	public bool LogicToDo()
	{
		if (inDynObjBasics.Count > 0 || isTPexit)
			return true;
		return false;
	}
	
	public void addElem (GameObject GO, GoType TypeGo)
	{
		// Uses a move time of 0 for callers that do not need a punch duration.
		addElem(GO, TypeGo, 0);
	}
	
	public void addElem (GameObject GO, GoType TypeGo, float TimeMove)
	{
		DynObjBasic DOB = GO.GetComponent <DynObjBasic>();
		int id = DOB.DebugId;
		
		// An object already present by DebugId is ignored, so adding it twice neither changes its
		// type or time nor raises countObj.
		if (inDynObjBasics.ContainsKey(id))
			return;
		
		inTypeGo [id] = TypeGo;
		inDynObjBasics [id] = DOB;
		TimeToMove [id] = TimeMove;
		++countObj;
		++indexer;
		updateList();
	}
	
	private void updateList()
	{
		// A fresh list each time, so a caller still holding the old objInTile keeps the previous
		// contents.
		objInTile = new List <DynObjBasic> ();
		foreach (KeyValuePair <int, DynObjBasic> itObj in inDynObjBasics)
			objInTile.Add(itObj.Value);
	}
	
	public void delElem (GameObject gObj)
	{
		// Only marks the object; it stays in all maps until clearFromDel. Marking twice is
		// harmless, because removing a missing key does nothing.
		MarkAsDelete.Add (gObj.GetComponent <DynObjBasic>().DebugId);
	}
	
	public void clearFromDel()
	{
		if (MarkAsDelete.Count == 0)
			return;
		foreach (int idObj in MarkAsDelete) 
		{
			inTypeGo.Remove(idObj);
			inDynObjBasics.Remove(idObj);
			TimeToMove.Remove(idObj);
		}
		// Recomputed rather than decremented, so ids that were marked but never added do not skew
		// the count.
		countObj = inDynObjBasics.Count;
		MarkAsDelete = new List <int> ();
		updateList();
	}
	
	IEnumerator WaitDel(GameObject gObj)
	{
		// When isReadyDel is false this yields a single frame and then continues; it does not keep
		// waiting for the flag.
		if (!isReadyDel) {yield return null;}
		Debug.Log("------------------TRY DELETE--------- " + idTile);
		foreach (KeyValuePair <int, DynObjBasic> entry in inDynObjBasics) 
		{
			if (entry.Value.gameObject == gObj) 
			{
				inTypeGo.Remove   (entry.Key);
				inDynObjBasics.Remove   (entry.Key);
				TimeToMove.Remove (entry.Key);
				--countObj;
				// Stopping right after the removal is required, because continuing a foreach over
				// a dictionary that was just modified throws.
				break;
			}
		}
		updateList();
	}
	
	public void RunAnimation()
	{
		if (isTPexit)
			StartCoroutine(WaitLogicFromTPIn());
		else
			RunAnimationBasic();
	}
	
	IEnumerator WaitLogicFromTPIn()
	{
		while (!allLogicInTPInDone) {yield return null;}
		// Cleared before running, so the next phase waits for a fresh signal.
		allLogicInTPInDone = false;
		RunAnimationBasic();
	}
	
	void RunAnimationBasic()
	{
		if (idTile == -1)
		{
			GameController.instance.CallBackToEndPhase ();
			return;
		}
		
		//анимация с постановкой на паузу остальных классов и корутин под них
		float TimeWait = 0f;
		
		
		// Each step receives the time already used and returns it extended, so later effects are
		// paused to start after earlier ones; reordering these calls changes the timing.
		TimeWait = Move_logic(TimeWait);
		TimeWait = Swatter_logic(TimeWait);
		TimeWait = Pit_logic(TimeWait);
		TimeWait = Brush_logic(TimeWait);
		TimeWait = Star_logic(TimeWait);
		TimeWait = Exit_logic(TimeWait);
		TimeWait = Botinok_logic(TimeWait);
		
		GameController.instance.CallBackToEndPhase ();
	}
			
	public void ExecuteAnimation()
	{
		// Triggers each object's pending operation and resets its movement kind to walk for the
		// next phase.
		foreach (KeyValuePair <int, DynObjBasic> entry in inDynObjBasics) 
		{
			entry.Value.OperationExecute();
			inTypeGo[entry.Key] = GoType.walk;
		}
	}
	
	float Move_logic (float TimeWait)
	{
		// Only living Player, Enemy1 and Enemy2 objects count as actors, here and in the helpers
		// below.
		int count = countDynObj();
		if (count == 0)
			return TimeWait;
		
		if (count == 1)
		{
			// With exactly one living actor this lookup cannot return -1. A walking actor adds its
			// walk time toward the tile centre raised by addRelativeHight; a punched one adds its
			// stored TimeToMove; any other kind adds nothing.
			int id = findLiveEnemyOrPlayer();
			if (inTypeGo[id] == GoType.walk)
			{
				TimeWait += inDynObjBasics [id].BasicMove  (inTypeGo[id],
				                                            inDynObjBasics [id].gameObject.transform.position, 
				                                            GameController.instance.addRelativeHight (this.transform.position));
			}
			else if (inTypeGo[id] == GoType.punch)
			{
				TimeWait += TimeToMove [id];
			}
			
		}
		else
		{
			// Several actors mean a fight: each is padded so that all arrive together, and then
			// only the winner survives.
			float MaxMoveTime = findMaxMoveTime();
			float MaxAnimationTime = 0;
			
			ObjectType Winner = WinInTile ();
			bool WinnerShow = false;
			
			Debug.Log ("==========Winner in " + idTile + " " + Winner);
			int Count = 0;
			foreach (KeyValuePair <int, DynObjBasic> entry in inDynObjBasics) 
			{
				ObjectType type = entry.Value.TypeObject;
				
				if (type == ObjectType.Player ||
				    type == ObjectType.Enemy1 ||
				    type == ObjectType.Enemy2) 
				{
					if (entry.Value.Lifes > 0) 
					{
						float curMoveTime = 0f;
						
						++Count;
						Vector3 AnimationVector = Vector3.zero;
						Debug.Log ("+++++++++OBJ " + entry.Value.DebugId + " " + inTypeGo [entry.Key]);
						if (inTypeGo [entry.Key] == GoType.walk)
						{
							AnimationVector = GameController.instance.addRelativeHight (this.transform.position);
							curMoveTime = entry.Value.BasicMove (inTypeGo [entry.Key], entry.Value.gameObject.transform.position, AnimationVector);
						}
						else if (inTypeGo [entry.Key] == GoType.punch)
						{
							curMoveTime = TimeToMove [entry.Key];
							AnimationVector = GameController.instance.addRelativeHight (this.transform.position);
						}
						
						// Example: move times of 1.0 and 0.6 give the second actor a 0.4 pause.
						// MaxAnimationTime then becomes 1.0 + 0.7 = 1.7, because the padding is
						// not added to curMoveTime.
						if (MaxMoveTime > curMoveTime)
						{
							Debug.Log ("pause time " + (MaxMoveTime - curMoveTime) + " MaxMoveTime " + MaxMoveTime +" MoveTime " + curMoveTime);
							entry.Value.AddPause(MaxMoveTime - curMoveTime);
						}
						
						// Only the first living actor in enumeration order plays the fight; the
						// others just wait fightPause.
						if (Count == 1)
							entry.Value.AddFight(AnimationVector);
						else
							entry.Value.AddPause(fightPause);

						// Only the first actor whose type equals Winner is spared; a second actor
						// of that same type still dies.
						if (Winner == type && !WinnerShow)
							WinnerShow = true;
						else
							entry.Value.AddDie (AnimationVector, AnimationVector);
							
						curMoveTime += fightPause;
						
						if (curMoveTime > MaxAnimationTime)
							MaxAnimationTime = curMoveTime;
					}
				}
			}
			
			// Replaces the incoming time rather than adding to it.
			TimeWait = MaxAnimationTime;
		}
		
		return TimeWait;
	}
	
	float findMaxMoveTime()
	{
		float MaxMoveTime = 0;
		float curMoveTime = 0;
		foreach (KeyValuePair <int, DynObjBasic> entry in inDynObjBasics) 
		{
			ObjectType type = entry.Value.TypeObject;
			
			if (type == ObjectType.Player ||
			    type == ObjectType.Enemy1 ||
			    type == ObjectType.Enemy2) 
			{
				if (entry.Value.Lifes > 0) 
				{
					curMoveTime = 0;
					
					if (inTypeGo [entry.Key] == GoType.walk)
					{
						Vector3 AnimationVector = GameController.instance.addRelativeHight (this.transform.position);
						// The target is three quarters of the way to the tile: from x 0 to a tile
						// at x 4 gives (4 - 0) / 4 * 3 + 0 = 3, and y comes from addRelativeHight.
						// Only the returned duration is kept.
						AnimationVector = new Vector3 ((this.transform.position.x - entry.Value.gameObject.transform.position.x) / 4f * 3f + entry.Value.gameObject.transform.position.x, 
					                               AnimationVector.y,
					                               (this.transform.position.z - entry.Value.gameObject.transform.position.z) / 4f * 3f + entry.Value.gameObject.transform.position.z);
						curMoveTime = entry.Value.BasicMove (inTypeGo [entry.Key], entry.Value.gameObject.transform.position, AnimationVector, 1f, true);
					}
					else if (inTypeGo [entry.Key] == GoType.punch)
					{
						curMoveTime = TimeToMove [entry.Key];
					}
					
					if (curMoveTime > MaxMoveTime)
						MaxMoveTime = curMoveTime;
				}		
			}
		}
		return MaxMoveTime;
	}
	
	float Pit_logic(float TimeWait)
	{		
		int idPlayer = findLiveEnemyOrPlayer();
		if (idPlayer == -1) return TimeWait;
		// Pit1 is tried before Pit2, so at most one pit fires per phase.
		int idPit = findObjectId(ObjectType.Pit1, true); // двойная ловушка ограничение на 2 ловушки
		if (idPit == -1)
			idPit = findObjectId(ObjectType.Pit2, true);
		if (idPit == -1) return TimeWait;
		// An actor that is already stunned is not stunned again.
		if (inDynObjBasics[idPlayer].getStuned()) 
			return TimeWait;
		DynObjPit Pit = inDynObjBasics[idPit].gameObject.GetComponent <DynObjPit>();
		// The pit waits until earlier effects finish, and its stun length extends the running
		// time.
		Pit.AddPause (TimeWait);
		float TimeStuned = Pit.PitBoom();
		TimeWait = TimeWait + TimeStuned; 
		inDynObjBasics[idPlayer].SetStun(TimeStuned, this.transform.position);
		return TimeWait;
	}
	
	float Swatter_logic(float TimeWait)
	{		
		int idPlayer = findLiveEnemyOrPlayer();
		if (idPlayer == -1) return TimeWait;
		int idSwatter = findObjectId(ObjectType.EnemySwatter, true);
		if (idSwatter == -1) return TimeWait;
		
		DynObjBasic Player = inDynObjBasics[idPlayer];
		DynObjEnemyMuhoboi EnemySw = inDynObjBasics[idSwatter].gameObject.GetComponent <DynObjEnemyMuhoboi>();
		
		float ReleaseTime = EnemySw.ReleaseTime ();
		
		// When ReleaseTime lies after the current time, the actor waits out the gap too. Example:
		// TimeWait 1, ReleaseTime 2 and an attack of 0.5 give a pause of 0.5 + 2 - 1 = 1.5, and
		// the time becomes 2.5 plus the attack end.
		if (TimeWait < ReleaseTime)
		{
			float TimeAttack = EnemySw.SwatterAttack (this.transform.position, TimeWait);
			Player.AddPause(TimeAttack + ReleaseTime - TimeWait);
			Player.AddDie();
			
			TimeWait = ReleaseTime + TimeAttack;
			TimeWait = TimeWait + EnemySw.SwatterAttackEnd(this.transform.position);
			// The finished time is stored as the new ReleaseTime, which a later call compares
			// against.
			EnemySw.setReleaseTime (TimeWait);
		}
		else
		{
			// Otherwise the swatter idles up to the current time, and the actor only waits for the
			// attack before dying.
			EnemySw.AddPause (TimeWait - ReleaseTime);
			float TimeAttack = EnemySw.SwatterAttack (this.transform.position, TimeWait);
			TimeWait = TimeWait + TimeAttack;
			Player.AddPause(TimeAttack);
			Player.AddDie();
			
			TimeWait = TimeWait + EnemySw.SwatterAttackEnd(this.transform.position);
			EnemySw.setReleaseTime (TimeWait);
		}	
		
		return TimeWait;
	}
	
	float Brush_logic(float TimeWait)
	{	
		int idPlayer = -1; 
		// The recolored actor depends on whose move it is: a living enemy on the enemy turn, the
		// living player on the player turn; any other turn value finds no actor.
		if (GameController.instance.PlayerMove == PlayerType.Enemy)
			idPlayer = findLiveEnemy();
		if (GameController.instance.PlayerMove == PlayerType.Player)
			idPlayer = findObjectId(ObjectType.Player, true);
		if (idPlayer == -1) return TimeWait;
		
		int idBrush = findObjectId(ObjectType.Brush, true);
		if (idBrush == -1) return TimeWait;
		
		DynObjBrush Brush = inDynObjBasics[idBrush].gameObject.GetComponent <DynObjBrush>();
		// The brush waits for earlier effects, then the actor waits for the brush before changing
		// color.
		Brush.AddPause (TimeWait);
		float TimeBrush = Brush.GoToChangeColor();
		inDynObjBasics[idPlayer].AddPause(TimeBrush);
		inDynObjBasics[idPlayer].addChangeColor();
		TimeWait = TimeWait + TimeBrush; 
		
		return TimeWait;
	}
	
	float Star_logic(float TimeWait)
	{
		int idStar = findObjectId(ObjectType.Gem, true);
		if (idStar == -1) return TimeWait;
		
		// Only the player collects a gem, and collecting adds no time.
		int idPlayer = findObjectId(ObjectType.Player, true);
		if (idPlayer == -1) return TimeWait;
		
		DynObjStars Star = inDynObjBasics[idStar].gameObject.GetComponent <DynObjStars>();
		Star.AddPause (TimeWait);
		Star.Collect();
		
		return TimeWait;
	}
	
	float Exit_logic(float TimeWait)
	{
		int idExit = findObjectId(ObjectType.Exit, true);
		if (idExit == -1) return TimeWait;
		
		int idPlayer = findObjectId(ObjectType.Player, true);
		if (idPlayer == -1) return TimeWait;
		
		DynObjExit Exit = inDynObjBasics[idExit].gameObject.GetComponent <DynObjExit>();
		DynObjPlayer Player = inDynObjBasics[idPlayer].gameObject.GetComponent <DynObjPlayer>();
		
		float TimeToBoomPre = Exit.GetTimeToBoomPre();
		// Whichever of the exit and the player is ahead waits for the other: with TimeToBoomPre
		// 0.5 and TimeWait 2, the exit pauses 1.5.
		if (TimeToBoomPre < TimeWait)
		{
			Exit.AddPause (TimeWait - TimeToBoomPre);
			Exit.GoToExit();
		}
		else
		{
			Exit.GoToExit();
			Player.AddPause  (TimeToBoomPre - TimeWait);
		}
		Player.addWinExit();
		// TimeToBoomPre is added in both branches, followed by the exit's closing duration.
		TimeWait += TimeToBoomPre;
		TimeWait += Exit.ExitEnd();
		
		return TimeWait;
	}
	
	float Botinok_logic (float TimeWait)
	{
		int idBotinok = findObjectId (ObjectType.Bot, true);
		if (idBotinok == -1) return TimeWait;
		
		DynObjBotinok Botinok = inDynObjBasics [idBotinok].gameObject.GetComponent <DynObjBotinok> ();
		int idPlayer = findLiveEnemyOrPlayer ();
		// Even without a living actor, GameController is told the boot's TPOut position.
		if (idPlayer == -1) 
		{
			GameController.instance.TileLogicIsDone (Botinok.TPOut.position);
			return TimeWait;
		}
		
		DynObjBasic Player = inDynObjBasics [idPlayer];
		
		float TimeToPunch = Botinok.GetPunchTime ();
		// Same alignment as the exit: whichever of the boot and the actor is earlier pauses by the
		// difference.
		if (TimeToPunch < TimeWait)
		{
			Botinok.AddPause (TimeWait - TimeToPunch);
			Botinok.GoToPunch ();
		}
		else
		{
			Botinok.GoToPunch ();
			Player.AddPause (TimeToPunch - TimeWait);
		}
		
		Vector3 AnimationVector = GameController.instance.addRelativeHight (Botinok.TPOut.position);
		// The actor is pushed from this tile toward TPOut at raised height, starting at the
		// current time.
		Player.PunchMove (this.transform.position, AnimationVector, TimeWait);
		TimeWait += Botinok.EndPunch ();
		GameController.instance.TileLogicIsDone (Botinok.TPOut.position);
		return TimeWait;
	}
	
	/// <summary>
	/// Returns the first matching key in dictionary order, or -1. With isLife true only objects
	/// whose Lifes is above zero match, and every call in this class passes true.
	/// </summary>
	int findObjectId (ObjectType TO, bool isLife)
	{
		foreach (KeyValuePair <int, DynObjBasic> item in inDynObjBasics) 
		{
			if (item.Value.TypeObject == TO) 
			{
				if (item.Value.Lifes > 0 || !isLife)
					return item.Key;
			}
		}
		return -1;
	}
	
	int findLiveEnemyOrPlayer()
	{
		foreach (KeyValuePair <int, DynObjBasic> item in inDynObjBasics) 
		{
			ObjectType type = item.Value.TypeObject;
			if (type == ObjectType.Player ||
			    type == ObjectType.Enemy1 ||
			    type == ObjectType.Enemy2) 
			{
				if (item.Value.Lifes > 0)
					return item.Key;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Like findLiveEnemyOrPlayer, but without the player; the brush uses it on the enemy turn.
	/// </summary>
	int findLiveEnemy()
	{
		foreach (KeyValuePair <int, DynObjBasic> item in inDynObjBasics) 
		{
			ObjectType type = item.Value.TypeObject;
			if (type == ObjectType.Enemy1 ||
			    type == ObjectType.Enemy2) 
			{
				if (item.Value.Lifes > 0)
					return item.Key;
			}
		}
		return -1;
	}
	
	int countDynObj()
	{
		int count = 0;
		foreach (KeyValuePair <int, DynObjBasic> item in inDynObjBasics) 
		{
			ObjectType type = item.Value.TypeObject;
			if (type == ObjectType.Player ||
			    type == ObjectType.Enemy1 ||
			    type == ObjectType.Enemy2) 
			{
				if (item.Value.Lifes > 0)
					count++;
			}
		}
		return count;
	}
	
	ObjectType WinInTile()
	{
		// Example: a Player with 2 lives and an Enemy1 with 3 give Enemy1. The comparison is
		// strict, so on a tie the earlier entry keeps the win, and when no actor has positive
		// lives the result stays Player.
		float winLife = 0;
		ObjectType win = ObjectType.Player;
		foreach (KeyValuePair <int, DynObjBasic> item in inDynObjBasics) 
		{
			ObjectType type = item.Value.TypeObject;
			if (type == ObjectType.Player ||
			    type == ObjectType.Enemy1 ||
			    type == ObjectType.Enemy2) 
			{
				if (winLife < item.Value.Lifes)
				{
					win = type;
					winLife = item.Value.Lifes;
				}
			}
		}
		return win;
	}
}
