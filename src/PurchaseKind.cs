/// <summary>
/// Store product codes.
/// </summary>
public enum PurchaseKind
{
	premium_account,
	no_ads,
	rubies_small,
	rubies_medium,
	rubies_large
}
