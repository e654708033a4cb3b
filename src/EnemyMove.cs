/*
 * Picks an enemy's one-tile step toward the object tagged Player, which is looked up once in
 * Awake. X_path and Z_path both use SimplePath, which reads EnemeyPathfinding to choose the axis
 * to try first. Mind and any other mode stand still, and so does every mode once the game status
 * is no longer None.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {
	public MoveType EnemeyPathfinding;

	private GameObject Player;
	private Vector3 MoveVector;

	[HideInInspector]
	public TileType MayGoTo=TileType.Normal;
	TileType PathTile;

	void Awake()
	{
		Player=GameObject.FindWithTag("Player");
	}

	public Vector3 GetMoveVector(){
		if (GameController.instance.WinStatus != GameStatuses.None) {
			return Vector3.zero;
		}

		Vector3 MoveVector=Vector3.zero;

		switch(EnemeyPathfinding){
		case MoveType.Z_path:
			MoveVector=SimplePath();
			break;
		case MoveType.X_path:
			MoveVector=SimplePath();
			break;
		case MoveType.Mind:
			MoveVector=Vector3.zero;
			break;
		default:
			MoveVector=Vector3.zero;
			break;
		}
		return MoveVector;

	}

	private Vector3 X_algorithm(){
		// A gap under 0.2 on x counts as aligned and gives no x step.
		if ((Mathf.Abs(Player.transform.position.x-transform.position.x))<0.2) {
			return Vector3.zero;
		}
		if (Player.transform.position.x > transform.position.x) {
			return new Vector3(1,0,0);
		} else{
			return new Vector3(-1,0,0);
		}
	}

	private Vector3 Z_algorithm(){
		if ((Mathf.Abs(Player.transform.position.z-transform.position.z))<0.2) {
			return Vector3.zero;
		}

		if (Player.transform.position.z > transform.position.z) {
			return  new Vector3(0,0,1);
		} else {
			return new Vector3(0,0,-1);
		}
	}

	private Vector3 SimplePath(){
		Vector3 MatVec;
		// Example for X_path with the player 3 ahead on x and 2 behind on z: the first try gives
		// (1,0,0); if that is blocked, the second try starts with z and gives (0,0,-1).
		if(EnemeyPathfinding==MoveType.X_path){
			MatVec=X_algorithm();
			if(MatVec==Vector3.zero){
				MatVec=Z_algorithm();
			}
		}else{
			MatVec=Z_algorithm();
			if(MatVec==Vector3.zero){
				MatVec=X_algorithm();
			}

		}
		MatVec=CheckWallsNew(MatVec);
		if(MatVec!=Vector3.zero){
		                  	return MatVec;
		}

		if(EnemeyPathfinding==MoveType.Z_path){
			MatVec=X_algorithm();
			if(MatVec==Vector3.zero){
				MatVec=Z_algorithm();
			}
		} else {
		 	MatVec=Z_algorithm();
			if(MatVec==Vector3.zero){
				MatVec=X_algorithm();
			}
		}
		MatVec=CheckWallsNew(MatVec);
		return MatVec;
	}

	private Vector3 CheckWallsNew (Vector3 MoveV){
		
		TileLogic tt = GameController.instance.TileByVec(MoveV+transform.position);
		// TypeTile and MayGoTo are combined as bit flags, and the target tile needs at least one
		// flag in common with MayGoTo.
		if ((tt.TypeTile & MayGoTo) == 0)
			return Vector3.zero;

		// The blocking wall is read on the target tile: moving +x checks its wall_down, -x its
		// wall_top, +z its wall_right and -z its wall_left.
		if (MoveV.x == 1 && tt.wall_down) {
			return Vector3.zero;
		}
		if (MoveV.x == -1 && tt.wall_top) {
			return Vector3.zero;
		}
		if (MoveV.z == 1 && tt.wall_right) {
			return Vector3.zero;
		}
		if (MoveV.z == -1 && tt.wall_left) {
			return Vector3.zero;
		}
		return MoveV;
	}
}
