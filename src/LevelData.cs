/*
 * Holds per-level settings and two save helpers that read SaveData's previously loaded record.
 */
using UnityEngine;

public class LevelData : SingletonBehaviour<LevelData>
{
	public LeaderboardID.ID LeaderboardID;

	public int StarLimit1;
	public int StarLimit2;
	public int StarLimit3;

	public float TimeScaleHard;
	public float TimeScaleVeryHard;
	public float TimeScaleInsane;

	public void SaveNormalModeStars ()
	{
		int score = GameManager.Instance.Score;
		SaveData.SavedLevelData loadedData = SaveData.GetPreviouslyLoadedLevelData ();
		// A lower score returns without saving, so stored stars never drop, while an equal score
		// saves again. Example: limits of 10, 20 and 30 with a score of 25 give 2 stars.
		if (score < loadedData.StarsScore)
			return;
		int star = 0;
		if (score >= StarLimit3)
			star = 3;
		else if (score >= StarLimit2)
			star = 2;
		else if (score >= StarLimit1)
			star = 1;
		SaveData.SaveStarsLevelData (score, star);
	}

	public void SaveHardModeCompleted ()
	{
		SaveData.SavedLevelData loadedData = SaveData.GetPreviouslyLoadedLevelData ();
		// Each call marks only the lowest hard tier not yet done, in the order Hard, VeryHard,
		// Insane. With all three done, nothing is saved.
		if (!loadedData.HardCompleted) {
			SaveData.SaveHardLevelData (SaveData.SavedLevelData.Mode.Hard);
		} else if (!loadedData.VeryHardCompleted) {
			SaveData.SaveHardLevelData (SaveData.SavedLevelData.Mode.VeryHard);
		} else if (!loadedData.InsaneCompleted) {
			SaveData.SaveHardLevelData (SaveData.SavedLevelData.Mode.Insane);
		}
	}
}
