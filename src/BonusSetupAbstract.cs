/// <summary>
/// Base for objects that return a Bonus for a given BonusKind.
/// </summary>
public abstract class BonusSetupAbstract
{
	public abstract Bonus GetBonus(BonusKind bonusKind);
}
