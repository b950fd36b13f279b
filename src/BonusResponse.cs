/// <summary>
/// A bonus as the server lists it at login: id, kind and reward in plain fields.
/// </summary>
public class BonusResponse
{
	public string id;

	public BonusKind kind;

	public RewardType rewardType;

	public int amount;

	public static BonusResponse GetAsBonusResponse(Bonus bonus)
	{
		return new BonusResponse
		{
			id = bonus.id,
			kind = bonus.kind,
			rewardType = bonus.reward.type,
			amount = bonus.reward.amount
		};
	}
}
