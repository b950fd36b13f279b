/// <summary>
/// The game's campaigns in play order; None is first and lowest, since progress compares them with <.
/// </summary>
public enum Campaign
{
	None,
	Forest,
	Desert,
	Mountains
}
