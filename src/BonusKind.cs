/// <summary>
/// Bonus kinds; AuthResponse parses the server's kind text by member name.
/// </summary>
public enum BonusKind
{
	Daily,
	Referral,
	OneTime
}
