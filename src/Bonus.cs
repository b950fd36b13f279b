/// <summary>
/// A bonus of some kind, with the id that tells its grants apart and its reward.
/// </summary>
public class Bonus
{
	public BonusKind kind;

	public string id;

	public Reward reward;

	public Bonus(BonusKind kind, string id, Reward reward)
	{
		this.kind = kind;
		this.id = id;
		this.reward = reward;
	}
}
