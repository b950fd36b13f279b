/// <summary>
/// The best score of one level and how often it was failed.
/// </summary>
public class LevelProgress
{
	public int MaxScores;

	public int TimesFailed;

	public LevelProgress()
	{
	}

	public LevelProgress(int scores)
	{
		this.MaxScores = scores;
	}
}
