/// <summary>
/// The kinds of event a share (ShareObject.type) can be about.
/// </summary>
public enum ShareActionTypes
{
	BonusDaily,
	BonusReferral,
	BonusPerDay,
	BonusOneTime,
	BonusVip,
	CollectArtifact,
	UnlockMonster,
	UnlockSpell,
	UnlockBuilding,
	UpgradeMonster,
	UpgradeSpell,
	UpgradeBuilding,
	LevelUp,
	Win
}
