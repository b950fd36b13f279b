/// <summary>
/// Four values, LIVES, RUBIES, PREMIUM and NO_ADS, numbered 0 to 3 in declaration order.
/// </summary>
public enum WealthType
{
	LIVES,
	RUBIES,
	PREMIUM,
	NO_ADS
}
