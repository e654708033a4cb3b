/*
 * An enemy that covers five tiles, its centre and the four neighbours along x and z, and acts only
 * on every fifth OperationExecute call. StartTurn resets its attack state and ends its phase at
 * once. SwatterAttack queues a directional attack and sets isAttack, so the next acting
 * OperationExecute also queues the death. Completion chains through OperationExecute2, which skips
 * the counter, so queued tweens run back to back once started.
 */
using UnityEngine;

public class DynObjEnemyMuhoboi : DynObjEnemyBasic {
    /// <summary>
    /// CountOpExec counts calls against CountOpSeg: calls 1 to 4 only report the phase end, and
    /// call 5 resets the count to 0 and acts.
    /// </summary>
    private int CountOpSeg = 5;
    private int CountOpExec = 0;
    private bool isAttack = false;
    private float RlTime = 0;
    /// <summary>
    /// Called from baseInit during Awake.
    /// </summary>
    public override void SetType()
    {
        MonsterColor = ColorType.None;
        Lifes = 10;
    }

    public override void StartTurn()
    {
        isAttack = false;
        TurnPointLeft = 0;
        RlTime = 0f;
        CallBackEndPhase();
    }
    public override void SelectRandomIdleAnimation()
    {
        AR.AnimObject("life");
    }

    /// <summary>
    /// LinkToTiles order is 0 centre, 1 +x, 2 -x, 3 +z, 4 -z, matching the parameterless
    /// AddSelfToTile; each tile moves to the same offset from toVec.
    /// </summary>
    public override void AddSelfToTile(Vector3 toVec)
    {
        LinkToTiles[0] = GameController.instance.MoveMoverController(toVec, LinkToTiles[0].idTile, gameObject, GoType.walk);
        LinkToTiles[1] = GameController.instance.MoveMoverController(toVec + new Vector3(1, 0, 0), LinkToTiles[1].idTile, gameObject, GoType.walk);
        LinkToTiles[2] = GameController.instance.MoveMoverController(toVec + new Vector3(-1, 0, 0), LinkToTiles[2].idTile, gameObject, GoType.walk);
        LinkToTiles[3] = GameController.instance.MoveMoverController(toVec + new Vector3(0, 0, 1), LinkToTiles[3].idTile, gameObject, GoType.walk);
        LinkToTiles[4] = GameController.instance.MoveMoverController(toVec + new Vector3(0, 0, -1), LinkToTiles[4].idTile, gameObject, GoType.walk);

    }
    public override void AddSelfToTile()
    {
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position)]);
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position + new Vector3(1, 0, 0))]);
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position + new Vector3(-1, 0, 0))]);
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position + new Vector3(0, 0, 1))]);
        LinkToTiles.Add(GameController.instance.TilesMap[GameController.instance.Vector3ToId(transform.position + new Vector3(0, 0, -1))]);
        for (int i = 0; i < 5; i++)
        {
            LinkToTiles[i].addElem(gameObject, GoType.walk);
        }
    }

    public override void OperationExecute()
    {
        CountOpExec++;
        if (CountOpSeg == CountOpExec)
        {
            CountOpExec = 0;
            // Death goes to the back of the queue, so attack tweens already queued play first.
            if (isAttack) { SwatterAttackDie(); }
            // If a tween is running or nothing is queued, the phase end is reported instead.
            if (OperationList.Count > 0 && !inOperation)
            {
                inOperation = true;
                CurTween = OperationList[0];
                OperationList.RemoveAt(0);
                CurTween.play();
            }
            else
            {
                CallBackEndPhase();
                complitePhase = true;
            }
        }
        else
        {
            CallBackEndPhase();
            complitePhase = true;
        }
    }
    /// <summary>
    /// Starts the next tween like the base class, but without the counter and without touching
    /// complitePhase.
    /// </summary>
    public virtual void OperationExecute2()
    {
        if (OperationList.Count > 0 && !inOperation)
        {
            inOperation = true;
            CurTween = OperationList[0];
            OperationList.RemoveAt(0);
            CurTween.play();
        }
        else
        {
            Debug.Log("Complite all operations " + DebugId);
            CallBackEndPhase();
        }
    }
    /// <summary>
    /// Unlike the base class, this ignores TurnPointLeft and does not set complitePhase.
    /// </summary>
    public override void _CompliteCommand()
    {
        inOperation = false;
        if (OperationList.Count > 0)
        {
            OperationExecute2();
        }
        else
        {
            if (Lifes > 0) { SelectRandomIdleAnimation(); }
            CallBackEndPhase();
        }
    }
    /// <summary>
    /// RlTime is only stored and returned here, and StartTurn resets it to 0.
    /// </summary>
    public float ReleaseTime() { return RlTime; }
    public void setReleaseTime(float Time) { RlTime = Time; }
    /// <summary>
    /// The direction is picked like BasicMove: atTopStart by default, atDownStart when x exceeds
    /// the target by more than 0.1, and z overrides with atRightStart or atLeftStart. At (3,0,5)
    /// attacking (3,0,2), dz=3 gives atRightStart. The end handler plays the Swatter sound.
    /// </summary>
    public float SwatterAttack(Vector3 ToAttack, float PauseTimeBefore)
    {
        isAttack = true;
        string typeWalk = "atTopStart";
        if (transform.position.x - ToAttack.x > 0.1)
        {
            typeWalk = "atDownStart";
        }
        else
        if (transform.position.x - ToAttack.x < -0.1)
        {
            typeWalk = "atTopStart";
        }

        if (transform.position.z - ToAttack.z > 0.1)
        {
            typeWalk = "atRightStart";
        }
        else
        if (transform.position.z - ToAttack.z < -0.1)
        {
            typeWalk = "atLeftStart";
        }
        float time = AR.GetAnimTime(typeWalk);
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { OnEndWithSound(SoundList.Swatter); });
        goTween.setOnStartHandler((c) => { basicOnStartAnim(typeWalk); });
        AddCommand(goTween);
        return time;
    }
    /// <summary>
    /// Mirrors SwatterAttack with the End animations, and its end handler plays no sound.
    /// </summary>
    public float SwatterAttackEnd(Vector3 ToAttack)
    {

        string typeWalk = "atTopEnd";
        if (transform.position.x - ToAttack.x > 0.1)
        {
            typeWalk = "atDownEnd";
        }
        else
        if (transform.position.x - ToAttack.x < -0.1)
        {
            typeWalk = "atTopEnd";
        }

        if (transform.position.z - ToAttack.z > 0.1)
        {
            typeWalk = "atRightEnd";
        }
        else
        if (transform.position.z - ToAttack.z < -0.1)
        {
            typeWalk = "atLeftEnd";
        }
        float time = AR.GetAnimTime(typeWalk);
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { basicOnEnd(); });
        goTween.setOnStartHandler((c) => { basicOnStartAnim(typeWalk); });
        AddCommand(goTween);
        return time;
    }
    private void SwatterAttackDie()
    {
        // Setting Lifes to 0 before queuing keeps _CompliteCommand from replacing the Die pose
        // with the idle "life" animation.
        Lifes = 0;
        isAttack = false;
        float time = AR.GetAnimTime("Die");
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { basicOnEnd(); });
        goTween.setOnStartHandler((c) => { basicOnStartAnim("Die"); });
        AddCommand(goTween);
    }
}
