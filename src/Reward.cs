/// <summary>
/// An amount of one kind of wealth given to the player.
/// </summary>
public class Reward
{
	public RewardType type;

	public int amount;

	public Reward(RewardType type, int amount)
	{
		this.type = type;
		this.amount = amount;
	}
}
