/*
 * Base behaviour for a board piece that plays its turn as a queue of paused tweens. Helpers such
 * as BasicMove, AddDie, AddPause and PunchMove build a tween, attach start and complete handlers,
 * and append it to OperationList through AddCommand. OperationExecute starts the first queued
 * tween, and its complete handler reaches _CompliteCommand, which starts the next one or, once the
 * queue is empty, reports the end of the phase to GameController and sets complitePhase.
 * inOperation keeps two tweens from running at once. LinkToTiles records the tiles the piece
 * occupies; it is filled in Start, and later moves replace element 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DynObjBasic : MonoBehaviour {
    /// <summary>
    /// BasicMove compares this to GameController.instance.PlayerMove and queues a move only when
    /// they match.
    /// </summary>
    public PlayerType PlayerType = PlayerType.Enemy;
   	protected AnimationRunner2D AR;
    public float Lifes = 0f;
    /// <summary>
    /// Filled by the parameterless AddSelfToTile in Start; the moving overloads overwrite element
    /// 0, so they need that call to have run first.
    /// </summary>
    public List<TileLogic> LinkToTiles =new List<TileLogic>();
    public ObjectType TypeObject = ObjectType.Enemy1;
    public int TurnPoint=0;
    /// <summary>
    /// Set when OperationExecute starts a tween and cleared in _CompliteCommand; while it is set,
    /// OperationExecute neither starts another tween nor ends the phase.
    /// </summary>
    public bool inOperation=false;
    /// <summary>
    /// _CompliteCommand restores the idle animation only while this is zero and Lifes is positive.
    /// </summary>
    public int TurnPointLeft=0;
    /// <summary>
    /// Tweens wait here in first-in, first-out order; CurTween holds the one that was started last.
    /// </summary>
    protected List<AbstractGoTween> OperationList = new List<AbstractGoTween>();
    protected AbstractGoTween CurTween;
    public int DebugId = 0;
    /// <summary>
    /// Cleared on each OperationExecute call and set once the queue is drained and the phase end
    /// has been reported.
    /// </summary>
    public bool complitePhase;
	void Awake () {
        AR = GetComponent<AnimationRunner2D>();
        baseInit();
        // Takes the next value of the controller's shared counter and advances it, so objects get
        // distinct ids in the order their Awake runs.
        DebugId =GameController.instance.DebugId;
        GameController.instance.DebugId++;
	}
    void Start()
    {
        AddSelfToTile();
        SelectRandomIdleAnimation();
    }
    public virtual void baseInit() { }
    #region QueueFunctions
    /// <summary>
    /// These overloads default to a walk with zero move time.
    /// </summary>
    public virtual void AddSelfToTile( Vector3 toVec){
        AddSelfToTile(toVec, GoType.walk);
    }
    public virtual void AddSelfToTile( Vector3 toVec, GoType TypeWalk)
    {
        AddSelfToTile(toVec, TypeWalk, 0);
    }
    public virtual void AddSelfToTile( Vector3 toVec, GoType TypeWalk, float TimeMove)
    {
        // Swaps the first linked tile for whatever MoveMoverController returns for toVec, passing
        // the old tile id so the piece is moved off it.
        LinkToTiles[0] = GameController.instance.MoveMoverController(toVec, LinkToTiles[0].idTile,gameObject, TypeWalk, TimeMove);
    }
        
    public virtual void AddSelfToTile()
    {
        // Looks up the tile under the current position and appends it, then registers this game
        // object there as a walk.
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position)]);
        LinkToTiles[0].addElem(gameObject, GoType.walk);
    }
    public virtual void StartTurn(){}
    public virtual void StartMove(){}
    public virtual void SaveState(int turn){}
    public virtual void LoadState(int turn) { }
    public virtual bool getStuned() { return false; }
    public virtual void SetStun(float timeBoom, Vector3 Vec) { }
    public virtual void addChangeColor() { }
    #endregion
    #region Anim
    public virtual void SelectRandomIdleAnimation() { }
    /// <summary>
    /// Coroutine that checks once per frame until the AnimationRunner2D stops playing, then picks a
    /// new idle animation unless a command is running; a subclass that starts it from
    /// SelectRandomIdleAnimation gets a repeating idle loop.
    /// </summary>
    public IEnumerator RepeatRandomAnim() {
        while (AR.isPlay()) yield return 0;
        if (!inOperation)
        {
            SelectRandomIdleAnimation();
        }
    }
    #endregion
    #region Common And Base
    protected void AddCommand(AbstractGoTween Tween) {
        OperationList.Add(Tween);
    }
    /// <summary>
    /// Скрипт движения. ПЕРЕГРУЗИТЬ В ДОЧЕРНЕМ! 
    /// </summary>
    public virtual void OperationExecute() {
        // If a tween is already running, the call does nothing, because that tween's completion
        // handler continues the chain.
        complitePhase = false;
        if (OperationList.Count > 0) {

            if (!inOperation)
            {
                inOperation = true;
                CurTween = OperationList[0];
                OperationList.RemoveAt(0);
                CurTween.play();
            }
        }
        else {
            if (!inOperation)
            {
                CallBackEndPhase();
                complitePhase = true;
            }
        }
    }
    public void CallBackEndPhase() {
        GameController.instance.CallBackToEndPhase();
    }
    /// <summary>
    /// Reached from tween completion handlers. inOperation is cleared first so that
    /// OperationExecute can start the next tween. AddDie zeroes Lifes, so a dying piece keeps its
    /// die animation here instead of going back to idle.
    /// </summary>
    public virtual void _CompliteCommand()
    {
        inOperation = false;
        if (OperationList.Count > 0)
        {
            OperationExecute();
        }
        else
        {
            if(Lifes >0 && TurnPointLeft==0) {SelectRandomIdleAnimation();} 
            CallBackEndPhase();
            complitePhase = true;
        }
    }
    #region BasicFunctions
    /// <summary>
    /// The TypeMove overloads forward to the four-argument BasicMove, defaulting to speed 1 and
    /// onlyTime false.
    /// </summary>
    public virtual float BasicMove(GoType TypeMove, Vector3 fromVec, Vector3 toVec)
    {
        return BasicMove(fromVec, toVec, 1, false);
    }
    public virtual float BasicMove(GoType TypeMove, Vector3 fromVec, Vector3 toVec, float SpeedModif)
    {
        return BasicMove(fromVec, toVec, SpeedModif, false);
    }
    public virtual float BasicMove(GoType TypeMove, Vector3 fromVec, Vector3 toVec, float SpeedModif, bool OnlyTime)
    {
        return BasicMove(fromVec, toVec, SpeedModif, OnlyTime);
    }
    public void OnStart_MoveTo(string typeWalk, float SpeedModif)
    {
        OnStart_MoveTo(typeWalk, SpeedModif, false);
    }
    public void OnStart_MoveTo(string typeWalk, float SpeedModif, bool flip)
    {
        // Negates the z scale at the start of the move; OnEnd_MoveTo negates it again with the
        // same flag, so the scale is back to its original value afterwards.
        if (flip)
        {
            gameObject.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z * -1);
        }
        AR.AnimObject(typeWalk, true, SpeedModif);
    }
    public virtual void OnEnd_MoveTo(bool flip) {
        if (flip)
        {
            gameObject.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z * -1);
        }
        _CompliteCommand();
    }
    public float BasicMove(Vector3 fromVec, Vector3 toVec, float SpeedModif,bool onlyTime)
    {
        // Returns 0 and queues nothing when it is not this piece's side's turn to move.
        if (GameController.instance.PlayerMove != PlayerType) return 0;
        bool flip = false;
        string typeWalk = "skeep";
        // An x change of more than 0.1 picks "down" or "top"; for example, from (2,0,0) to (1,0,0)
        // gives 2-1=1, so "down".
        if (fromVec.x - toVec.x > 0.1)
        {
            typeWalk = "down";
        }
        else
        if (fromVec.x - toVec.x < -0.1)
        {
            typeWalk = "top";
        }
        
        // The z checks run after the x checks and override them. Both z directions use "left", and
        // only a decreasing z sets flip to mirror it; for example, from (0,0,3) to (1,0,2) x first
        // gives "top", then dz=1 turns it into "left" with flip.
        if (fromVec.z - toVec.z > 0.1)
        {
            flip = true;
            typeWalk = "left";
        }else
        if (fromVec.z - toVec.z < -0.1)
        {
            typeWalk = "left";
            
        }
        // No real displacement: a 0.1 s snap to toVec is queued so the command chain still
        // advances; with onlyTime only its time is returned.
        if (typeWalk == "skeep") {
                if (onlyTime) return 0.1f;
                AbstractGoTween goTween = Go.to(gameObject.transform, 0.1f, new GoTweenConfig().position(toVec).startPaused());
                goTween.setOnCompleteHandler((c) => { OnEnd_MoveTo(flip); });
                AddCommand(goTween);
                return 0.1f;
            }
            Vector3[] path = new Vector3[] { fromVec, toVec };
            // The tween lasts exactly the animation time reported for this walk at SpeedModif.
            float time = AR.GetAnimTime(typeWalk, true, SpeedModif);
            
            // With onlyTime set, callers learn the duration without queuing anything.
            if (!onlyTime)
            {
                AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().positionPath(new GoSpline(path)).startPaused());
                goTween.setOnStartHandler((c) =>
                {
                    OnStart_MoveTo(typeWalk, SpeedModif, flip);
                });
                goTween.setOnCompleteHandler((c) => { OnEnd_MoveTo(flip); });
                AddCommand(goTween);
            }
            return time;
    }
    public virtual void OnStart_Die() {
        AR.AnimObject("die");
        AR.ModifAnimPos(new Vector3(0, -0.1f, 0));
    }
    public virtual void OnEnd_Die() {
        GameController.instance.RemoveSelfFromTile(LinkToTiles[0].idTile,gameObject);
        _CompliteCommand();
    }
    /// <summary>
    /// Lifes and TurnPointLeft are zeroed when the death is queued, not when it plays. The piece
    /// slides to toVec over 0.5 s; the start handler plays "die" shifted 0.1 down, and the end
    /// handler removes the piece from its tile and continues the chain.
    /// </summary>
    public void AddDie(Vector3 toVec, Vector3 endVec) {
        Lifes = 0;
        TurnPointLeft = 0;
        AbstractGoTween goTween = Go.to(gameObject.transform, 0.5f, new GoTweenConfig().position(toVec).startPaused());
        goTween.setOnCompleteHandler((c) => { OnEnd_Die(); });
        goTween.setOnStartHandler((c) => { OnStart_Die(); });
        AddCommand(goTween);
    }
    /// <summary>
    /// Same as above, but without movement; the tween only times the die animation.
    /// </summary>
    public void AddDie()
    {
        Lifes = 0;
        TurnPointLeft = 0;
        AbstractGoTween goTween = Go.to(gameObject.transform, 0.5f, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { OnEnd_Die(); });
        
        goTween.setOnStartHandler((c) => { OnStart_Die(); });
        AddCommand(goTween);
    }
    public virtual float AddFight(Vector3 Vec){return 0;}
    public void AddPause(float pauseTime) {
        // A zero pause becomes 0.1 s, so the wait still takes some time before the chain
        // continues.
        if (pauseTime == 0) pauseTime = 0.1f;
        AbstractGoTween goTween = Go.to(gameObject.transform, pauseTime, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { basicOnEnd(); });
        AddCommand(goTween);
    }
    public void basicOnEnd() {
        _CompliteCommand();
    }
    public void OnEndWithSound(SoundList SoundName)
    {
        AudioController.Play(SoundName.ToString());
        basicOnEnd();
    }
    /// <summary>
    /// Completes the command, then shifts the animation a fixed 0.2 down.
    /// </summary>
    public void basicOnEnd(Vector3 modifVec)
    {
        _CompliteCommand();
        AR.ModifAnimPos(new Vector3(0, -0.2f, 0));
    }
    public void basicOnStartAnim(string AnimName) {
        AR.AnimObject(AnimName);
    }
    public void basicOnStartAnim(string AnimName, Vector3 modifVec)
    {
        AR.AnimObject(AnimName);
        AR.ModifAnimPos(modifVec);
    }
    public void basicOnStartAnimP(ParticlesEffectRunner PER)
    {
        PER.Play();
    }
    #endregion
    #region skill
    /// <summary>
    /// NotImplemented
    /// </summary>
    public virtual float PitBoom() { return 0; }
    public void OnEnd_Punch(Vector3 toVec) {
        _CompliteCommand();
    }
    public float PunchMove(Vector3 fromVec, Vector3 toVec, float WaitTime)
    {
        // Arc through the quarter, half and three-quarter points between the current position and
        // toVec, raised 1, 2 and 1 units, with toVec repeated at the end. From (0,0,0) to (4,0,0)
        // this gives (1,1,0), (2,2,0), (3,1,0), (4,0,0), (4,0,0).
        Vector3[] path = new Vector3[6] { fromVec, new Vector3((toVec.x - transform.position.x) / 4+transform.position.x, transform.position.y + 1f, (toVec.z - transform.position.z) / 4 + transform.position.z), new Vector3((toVec.x - transform.position.x) / 2 + transform.position.x, transform.position.y + 2f, (toVec.z - transform.position.z) / 2 + transform.position.z), new Vector3((toVec.x-transform.position.x)/4*3+transform.position.x,transform.position.y + 1f,(toVec.z - transform.position.z) / 4 * 3 + transform.position.z), toVec,toVec};
        // Scale keyframes run in parallel with the path and peak at 1.5 at the top of the arc.
        Vector3[] scalePath = new Vector3[6] { new Vector3(1,1,1),new Vector3(1.3f,1.3f,1.3f),new Vector3(1.5f,1.5f,1.5f),new Vector3(1.1f,1.1f,1.1f),new Vector3(1,1,1), new Vector3(1, 1, 1)};
        float time = AR.GetAnimTime("punch", true);
        // The tile move is registered now, at queue time, as a punch whose duration includes
        // WaitTime.
        AddSelfToTile(toVec, GoType.punch, time + WaitTime);
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().positionPath(new GoSpline(path)).scalePath(new GoSpline(scalePath)).startPaused());
        goTween.setOnStartHandler((c) =>
        {
            OnStart_MoveTo("punch", 1);
        });
        goTween.setOnCompleteHandler((c) => { OnEnd_Punch(toVec); });
        AddCommand(goTween);
        return time;
    }
    #endregion
    #endregion
}
