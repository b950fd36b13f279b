/// <summary>
/// Tells the buttons that depend on the login when the login state changed.
/// </summary>
public static class LoginButtons
{
	public delegate void OnChangeLoginState();

	public static event LoginButtons.OnChangeLoginState onChangeLoginState;

	public static void ChangeLoginState()
	{
		if (LoginButtons.onChangeLoginState != null)
		{
			LoginButtons.onChangeLoginState();
		}
	}
}
