/// <summary>
/// One campaign level: its number in the campaign (from 1) and in the whole game, the enemy race and
/// the score needed for each star (1 to 4, rising).
/// </summary>
public class LevelConfig
{
	public Campaign Campaign;

	public int Index;

	public int IndexTotal;

	public string Name;

	public string Race;

	public int[] Scores;

	public LevelConfig(Campaign campaign, int index, int indexTotal, string race, int[] scores)
	{
		this.Campaign = campaign;
		this.Index = index;
		this.IndexTotal = indexTotal;
		this.Name = campaign + " " + index;
		this.Race = race;
		this.Scores = scores;
	}

	public int GetNeededScoreFor(int stars)
	{
		return this.Scores[stars - 1];
	}

	public string GetShortTargetText()
	{
		return string.Format(Localization.Get("ShortTarget"), this.GetNeededScoreFor(1));
	}

	public string GetRace()
	{
		return this.Race;
	}

	public int GetScene()
	{
		return (int)Scenes.Game;
	}
}
