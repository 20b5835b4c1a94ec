/// <summary>
/// One achievement: its id and the goal that completes it (seconds, coins or a count, as the id says).
/// </summary>
public class AVAchievement
{
	public AVAchievementID.AchievementType ID;
	public float Goal;

	public AVAchievement(AVAchievementID.AchievementType id, float goal)
	{
		ID = id;
		Goal = goal;
	}

	public override string ToString()
	{
		return ID.ToString();
	}
}
