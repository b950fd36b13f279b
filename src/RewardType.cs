/// <summary>
/// The kind of wealth a Reward gives; Reward pairs it with an amount.
/// </summary>
public enum RewardType
{
	RUBIES,
	LIVES,
	GOLD
}
