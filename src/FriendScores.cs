/// <summary>
/// Friends' scores on one level, by friend uid.
/// </summary>
public class FriendScores
{
	public Campaign campaign;

	public int levelIndex;

	public DictionaryFixed<string, long> scores = new DictionaryFixed<string, long>();
}
