public enum BonusKind
{
	Daily,
	Referral,
	PerDay,
	OneTime,
	Vip
}
