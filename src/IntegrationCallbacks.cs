/// <summary>
/// Refreshes the interface after the login or the payment service changed.
/// </summary>
public static class IntegrationCallbacks
{
	public static void SyncAllLoginButtons()
	{
		LoginButtons.ChangeLoginState();
		AchievementsButton.SyncInstance();
		LeaderboardsButton.SyncInstance();
	}
}
