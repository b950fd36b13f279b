/// <summary>
/// Gold pack sizes; Integration.ConvertRubiesToGold looks each up in
/// RubySetup.GoldExchangeRatesDict for its ruby price and gold.
/// </summary>
public enum GoldPack
{
	Small,
	Medium,
	Large
}
