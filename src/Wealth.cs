using System;

/// <summary>
/// Lives, rubies and the account flags (PREMIUM, NO_ADS: on when above 0), kept in the save
/// (The.progress). Lives below RubySetup.MaxLives come back one every LifeRestoreSeconds.
/// </summary>
public static class Wealth
{
	public const int LifeRestoreSeconds = 1800;

	public static int Get(WealthType type)
	{
		if (type == WealthType.LIVES)
		{
			Wealth.RestoreLives();
		}
		int value;
		if (The.progress.Wealth.TryGetValue(type, out value))
		{
			return value;
		}
		return (type == WealthType.LIVES) ? RubySetup.MaxLives : 0;
	}

	/// <summary>
	/// Adds the amount (negative takes) and saves. Lives stay between 0 and RubySetup.MaxLives;
	/// the first missing life starts restoring now.
	/// </summary>
	public static void Add(WealthType type, int amount)
	{
		int value = Wealth.Get(type) + amount;
		if (type == WealthType.LIVES)
		{
			value = Math.Max(0, Math.Min(RubySetup.MaxLives, value));
			if (value >= RubySetup.MaxLives)
			{
				The.progress.LivesRestoreStart = 0;
			}
			else if (The.progress.LivesRestoreStart == 0)
			{
				The.progress.LivesRestoreStart = Wealth.UnixNow();
			}
		}
		The.progress.Wealth[type] = value;
		Saves.SaveProgress();
	}

	/// <summary>
	/// Takes the amount when there is enough of it; false (and nothing taken) otherwise.
	/// </summary>
	public static bool Spend(WealthType type, int amount)
	{
		if (Wealth.Get(type) < amount)
		{
			return false;
		}
		Wealth.Add(type, -amount);
		return true;
	}

	public static void TakeLife()
	{
		Wealth.Add(WealthType.LIVES, -1);
	}

	public static void ReturnLife()
	{
		Wealth.Add(WealthType.LIVES, 1);
	}

	public static bool IsLivesOk()
	{
		return Wealth.IsPremiumAccount() || Wealth.Get(WealthType.LIVES) > 0;
	}

	public static bool IsPremiumAccount()
	{
		return Wealth.Get(WealthType.PREMIUM) > 0;
	}

	public static bool IsNoAdsAccount()
	{
		return Wealth.Get(WealthType.NO_ADS) > 0;
	}

	/// <summary>
	/// When the missing lives will all be back (now when none are missing).
	/// </summary>
	public static DateTime GetLivesFullTime()
	{
		int missing = RubySetup.MaxLives - Wealth.Get(WealthType.LIVES);
		if (missing <= 0)
		{
			return DateTime.UtcNow;
		}
		return Utils.UnixStartTime.AddSeconds(The.progress.LivesRestoreStart + (long)missing * Wealth.LifeRestoreSeconds);
	}

	internal static long UnixNow()
	{
		return (long)(DateTime.UtcNow - Utils.UnixStartTime).TotalSeconds;
	}

	private static void RestoreLives()
	{
		Progress progress = The.progress;
		if (progress.LivesRestoreStart == 0)
		{
			return;
		}
		int restored = (int)((Wealth.UnixNow() - progress.LivesRestoreStart) / Wealth.LifeRestoreSeconds);
		if (restored <= 0)
		{
			return;
		}
		int lives = Math.Min(RubySetup.MaxLives, progress.Wealth[WealthType.LIVES] + restored);
		progress.Wealth[WealthType.LIVES] = lives;
		progress.LivesRestoreStart = (lives >= RubySetup.MaxLives) ? 0 : progress.LivesRestoreStart + (long)restored * Wealth.LifeRestoreSeconds;
	}
}
