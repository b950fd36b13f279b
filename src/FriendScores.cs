/// <summary>
/// Friends' scores on one level, by friend uid.
/// </summary>
public class FriendScores
{
}
