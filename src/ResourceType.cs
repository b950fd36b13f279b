/// <summary>
/// A kind of resource: a star, a campaign or gold.
/// </summary>
public enum ResourceType
{
	Star,
	Campaigns,
	Gold
}
