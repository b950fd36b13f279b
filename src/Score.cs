/// <summary>
/// The points of the game being played.
/// </summary>
public class Score
{
	private long value;

	public long GetValue()
	{
		return this.value;
	}

	public void Add(long points)
	{
		this.value += points;
	}
}
