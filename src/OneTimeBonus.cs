/// <summary>
/// A bonus granted once, under its own id.
/// </summary>
public class OneTimeBonus : Bonus
{
	public OneTimeBonus(string id, Reward reward) : base(BonusKind.OneTime, id, reward)
	{
	}
}
