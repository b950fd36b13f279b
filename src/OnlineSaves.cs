/// <summary>
/// Picks the save to play on: the current or locally saved progress (a default save when there is
/// none), replaced by the server's copy from the login when that one has more completed levels.
/// </summary>
public static class OnlineSaves
{
	public static void Reinit()
	{
		Progress progress = The.progress ?? Saves.LoadProgress() ?? Progress.CreateDefaultSave();
		Progress online = (Auth.currentAuth != null) ? Saves.Deserialize(Auth.currentAuth.progress) : null;
		if (online != null && ProgressLogic.GetTotalCompletedLevelsCount(online) > ProgressLogic.GetTotalCompletedLevelsCount(progress))
		{
			progress = online;
		}
		The.progress = progress;
		Saves.SaveProgress();
	}
}
