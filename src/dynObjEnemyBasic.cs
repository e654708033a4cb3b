/*
 * Adds per-turn undo for enemies. SaveState stores position, animation offset, lives, turn points,
 * stun and type in dictionaries keyed by turn, and LoadState restores them. baseInit runs SetType
 * during Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynObjEnemyBasic : DynObjBasic {
    public ColorType MonsterColor = ColorType.Red;
    public int stun=0;
    public int colored =0;
    public typeDamage DamageType;
    protected Dictionary<int, Vector3> SaveTransforms = new Dictionary<int, Vector3>();
    protected Dictionary<int, Vector3> SaveTransformsAR = new Dictionary<int, Vector3>();
    protected Dictionary<int, float> SaveLifes = new Dictionary<int, float>();
    protected Dictionary<int, int> SaveTurnPoint = new Dictionary<int,int>();
    protected Dictionary<int, int> SaveStun = new Dictionary<int, int>();
    protected Dictionary<int, ObjectType> SaveType = new Dictionary<int, ObjectType>();
    public override void baseInit()
    {
        SetType();
    }
    #region UnDo
    public override void SaveState(int turn)
    {
        // Saving the same turn again overwrites that turn's snapshot.
        SaveTransforms[turn] = transform.position;
        SaveTransformsAR[turn] = AR.GetAnimPos();
        SaveLifes[turn] = Lifes;
        SaveTurnPoint[turn] = TurnPoint;
        SaveStun[turn] = stun;
        SaveType[turn] = TypeObject;
    }
    public override void LoadState(int turn)
    {
        // Each dictionary is read by indexer, so an unsaved turn throws KeyNotFoundException.
        Debug.Log("load state form " + turn);
        if (TypeObject != SaveType[turn])
        {
            // Runs once when the current type differs from the saved one.
            ChangeColor();
        }
        
        transform.position = SaveTransforms[turn];
        AR.SetAnimPos(SaveTransformsAR[turn]);
        Lifes = SaveLifes[turn];
        // Runs after Lifes is restored, so only a living enemy goes back to idle.
        CheckCorpse();
        TurnPoint = SaveTurnPoint[turn];
        stun = SaveStun[turn];
        LoadStunAnim();
       
        // Re-registers at the restored position; the virtual call lets a multi-tile enemy move all
        // of its tiles.
        AddSelfToTile(transform.position);
    }
    public virtual void LoadStunAnim() { 
    }
    public virtual void CheckCorpse() { 
        if(Lifes>0){
            SelectRandomIdleAnimation();
        }  
    }
    public virtual void SetType() { }
    public virtual void ChangeColor() { }
    #endregion
}
