/// <summary>
/// Scores and boosters shared across the events: the scores of the current attempt (index 5 is the
/// run), the last booster taken (0 none, 1 to 8) and the score of each booster.
/// </summary>
public static class VARIABLES {
	public static float[] currTotalScore = new float[7];
	public static int lastBooster;
	public static float[] boosterScores = new float[8];
}
