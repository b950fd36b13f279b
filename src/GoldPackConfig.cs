/// <summary>
/// A gold pack: the gold it gives for its price in rubies.
/// </summary>
public class GoldPackConfig
{
	public GoldPack Pack;

	public int Rubies;

	public int Gold;

	public GoldPackConfig(GoldPack pack, int rubies, int gold)
	{
		this.Pack = pack;
		this.Rubies = rubies;
		this.Gold = gold;
	}
}
