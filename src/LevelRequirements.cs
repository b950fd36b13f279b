/// <summary>
/// The stars a player must hold before a campaign opens (bought stars count once assigned to
/// levels).
/// </summary>
public class LevelRequirements
{
	public int Stars;

	public LevelRequirements(int stars)
	{
		this.Stars = stars;
	}

	public bool Fits(Campaign campaign)
	{
		return ProgressLogic.GetTotalStars() >= this.Stars;
	}
}
