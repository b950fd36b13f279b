/// <summary>
/// The game's current state: its settings, the kind of game, the level being played or loaded,
/// the payment service and the player's save.
/// </summary>
public static class The
{
	public static GameKind gameKind;

	public static GameLogic gameLogic;

	public static LevelConfig level;

	public static LevelConfig nextLevel;

	public static AbstractPaymentService paymentService;

	public static Progress progress;

	/// <summary>
	/// The build settings; the same object as GlobalSetup.projectConfig.
	/// </summary>
	public static ProjectConfig config
	{
		get { return GlobalSetup.projectConfig; }
		set { GlobalSetup.projectConfig = value; }
	}
}
