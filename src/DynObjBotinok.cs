/*
 * Adds a flying piece with a two-part punch: GoToPunch and EndPunch each queue a paused tween
 * timed to its animation. Finishing punch_start spawns a hit effect and plays a sound.
 */
using UnityEngine;

public class DynObjBotinok : DynObjBasic {
	public Transform TPOut, PunchPref;
    public override void SelectRandomIdleAnimation()
    {
        // Restarting RepeatRandomAnim each time replays "fly" whenever it finishes and no command
        // is running.
        AR.AnimObject("fly");
        StartCoroutine(RepeatRandomAnim());
    }
    void onEnd_punch()
    {
        Transform spawned = PoolManager.Pools["Effects"].Spawn(PunchPref);
        // The hit effect appears 1.2 units above the piece.
        spawned.position = transform.position + new Vector3(0, 1.2f, 0);
        spawned.GetComponent<ParticlesEffectRunner>().Play();
        _CompliteCommand();
        AudioController.Play(SoundList.BotinokPunch.ToString());
    }

    public float GetPunchTime()
    {
        // Gives the punch_start duration without queuing anything.
        return AR.GetAnimTime("punch_start");
    }
    public float GoToPunch()
    {
        float time = AR.GetAnimTime("punch_start");
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { onEnd_punch(); });
        goTween.setOnStartHandler((c) => { basicOnStartAnim("punch_start"); });
        AddCommand(goTween);
        return time;
    }
    public float EndPunch()
    {
        float time = AR.GetAnimTime("punch_end");
        AbstractGoTween goTween = Go.to(gameObject.transform, time, new GoTweenConfig().startPaused());
        goTween.setOnCompleteHandler((c) => { basicOnEnd(); });
        goTween.setOnStartHandler((c) => { basicOnStartAnim("punch_end"); });
        AddCommand(goTween);
        return time;
    }
}
