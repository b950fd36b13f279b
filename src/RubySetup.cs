using System.Collections.Generic;

/// <summary>
/// The economy's fixed rates: gold per ruby, the lives cap and the gold packs sold for rubies.
/// </summary>
public static class RubySetup
{
	public static int RubiesToGoldRatio = 10;

	public static int MaxLives = 5;

	/// <summary>
	/// Bigger packs give more gold per ruby than RubiesToGoldRatio.
	/// </summary>
	public static Dictionary<GoldPack, GoldPackConfig> GoldExchangeRatesDict = new Dictionary<GoldPack, GoldPackConfig>
	{
		{ GoldPack.Small, new GoldPackConfig(GoldPack.Small, 10, 100) },
		{ GoldPack.Medium, new GoldPackConfig(GoldPack.Medium, 25, 275) },
		{ GoldPack.Large, new GoldPackConfig(GoldPack.Large, 50, 600) }
	};
}
