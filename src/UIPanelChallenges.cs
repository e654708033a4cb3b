/*
 * On activation, turns the saved challenge score into a level of 1000 points each, capped at 10.
 * It grants milestone achievements, reports the score to the first leaderboard and shows the level
 * and progress.
 */
using UnityEngine;

public class UIPanelChallenges : SimplePanel
{
	public override void CustomActivate()
	{
		int challenge = OptionController.instance.getPref(GlobalInts.ChallangeScore, 0);
		// A negative score is saved back as 0 before use.
		if (challenge < 0)
		{
			OptionController.instance.setPref(GlobalInts.ChallangeScore, 0);
			challenge = 0;
		}
		int level = challenge / 1000;
		if (level > 10)
		{
			level = 10;
		}
		if (level >= 3)
		{
			AchievementController.instance.RegisterAch(GlobalInts.Challange3);
		}
		if (level >= 7)
		{
			AchievementController.instance.RegisterAch(GlobalInts.Challange7);
		}
		if (level >= 10)
		{
			AchievementController.instance.RegisterAch(GlobalInts.Challange10);
		}
		AchievementController.instance.ReportScore(challenge, Constants.Leaderboards[0]);
		LevelNum.text = level.ToString();
		ExpNum.text = challenge.ToString() + "/" + (level + 1) * 1000;
		// For example, a score of 3500 gives level 3, the label 3500/4000 and a progress of 0.875.
		// A score of 12000 hits the cap and gives 12000/11000, about 1.09.
		float progress = challenge / ((level + 1) * 1000f);
		Debug.Log("pgrog " + progress);
		ProgresBar.value = progress;
	}

	public UISlider ProgresBar;

	public UILabel LevelNum;

	public UILabel ExpNum;
}
