using UnityEngine;

/// <summary>
/// The game's start, on the persistent object: makes the payment service of the build's partner,
/// loads the save and signs in. Its statics are the economy's exchanges and the answers of the
/// login and of the game server that the interface shows.
/// </summary>
public class Integration : MonoBehaviour
{
	public static Integration instance;

	private void Awake()
	{
		Integration.instance = this;
		Object.DontDestroyOnLoad(base.gameObject);
		Progress saved = Saves.LoadProgress();
		bool firstRun = saved == null;
		The.progress = The.progress ?? saved;
		OnlineSaves.Reinit();
		Notifications.Initialize();
		string uid = SystemInfo.deviceUniqueIdentifier;
		AbstractPaymentService service = PaymentSystemFactory.CreatePaymentService(base.gameObject, uid) ?? base.gameObject.AddComponent<StandalonePaymentService>();
		The.paymentService = service;
		if (firstRun)
		{
			service.OnFirstRun();
		}
		service.Init(uid);
		service.Auth(uid);
	}

	/// <summary>
	/// Exchanges rubies for gold at RubySetup.RubiesToGoldRatio; false when rubies are short.
	/// </summary>
	public static bool ConvertRubies(int rubies)
	{
		if (!Wealth.Spend(WealthType.RUBIES, rubies))
		{
			return false;
		}
		ProgressLogic.AddGold(rubies * RubySetup.RubiesToGoldRatio);
		return true;
	}

	/// <summary>
	/// Exchanges rubies for stars, as many as the stars popup shows (RubySetup.RubiesToGoldRatio
	/// per ruby); false when rubies are short.
	/// </summary>
	public static bool ConvertRubiesToStars(int rubies)
	{
		if (!Wealth.Spend(WealthType.RUBIES, rubies))
		{
			return false;
		}
		ProgressLogic.AssignBoughtStars(rubies * RubySetup.RubiesToGoldRatio);
		Saves.SaveProgress();
		return true;
	}

	/// <summary>
	/// Buys a gold pack for its ruby price; false when rubies are short.
	/// </summary>
	public static bool ConvertRubiesToGold(GoldPack pack)
	{
		GoldPackConfig config = RubySetup.GoldExchangeRatesDict[pack];
		if (!Wealth.Spend(WealthType.RUBIES, config.Rubies))
		{
			return false;
		}
		ProgressLogic.AddGold(config.Gold);
		return true;
	}

	public static bool EnabledLeaderboards()
	{
		return The.paymentService.EnabledLeaderboards();
	}

	public static void NotifyWhenLivesFull(bool onlyWhenEmpty)
	{
		The.paymentService.NotifyWhenLivesFull(onlyWhenEmpty);
	}

	/// <summary>
	/// After a login: takes the server's save when it is further on, refreshes the login buttons
	/// and hands out the login's bonuses.
	/// </summary>
	public static void OnAuthorizationSuccessSaveReady()
	{
		OnlineSaves.Reinit();
		IntegrationCallbacks.SyncAllLoginButtons();
		Integration.ShowGiftsAndBonusesPopup();
	}

	/// <summary>
	/// Credits each bonus waiting in the login data and shows it, one popup after another.
	/// </summary>
	public static void ShowGiftsAndBonusesPopup()
	{
		if (Auth.loginData == null || Auth.loginData.bonuses.Count == 0)
		{
			return;
		}
		foreach (BonusResponse bonus in Auth.loginData.bonuses)
		{
			Integration.GiveReward(bonus.rewardType, bonus.amount);
			RewardType type = bonus.rewardType;
			string text = string.Format(Localization.Get("BonusReceived"), bonus.amount);
			GuiBase.AddPopupQueue(delegate
			{
				SmallItemPopup.ShowPopup(Integration.GetRewardIcon(type), text);
			});
		}
		Auth.loginData.bonuses.Clear();
		Saves.SaveProgressToServer();
	}

	/// <summary>
	/// Sends the code to the server and shows its answer: the reward, now credited, or the refusal.
	/// </summary>
	public static void ActivateGiftCard(string code)
	{
		Server.SendPostRequest(Server.WrapRequest(new GiftCardRequest(code)), delegate(WWWRequest request)
		{
			GiftCardResponse response = WWWRequestEncoder.DecodeResponse<GiftCardResponse>(request, GiftCardResponse.Deserialize);
			if (response.success)
			{
				Integration.GiveReward(response.rewardType, response.amount);
				Saves.SaveProgressToServer();
				SmallItemPopup.ShowPopup(Integration.GetRewardIcon(response.rewardType), string.Format(Localization.Get("GiftCardActivated"), response.amount));
			}
			else
			{
				ConfirmPopup.ShowPopup(Localization.Get(response.error));
			}
		}, delegate(WWWRequest request)
		{
			ConfirmPopup.ShowPopup(Localization.Get("GiftCardFailed"));
		});
	}

	private static void GiveReward(RewardType type, int amount)
	{
		switch (type)
		{
			case RewardType.GOLD:
				ProgressLogic.AddGold(amount);
				break;
			case RewardType.LIVES:
				Wealth.Add(WealthType.LIVES, amount);
				break;
			default:
				Wealth.Add(WealthType.RUBIES, amount);
				break;
		}
	}

	private static string GetRewardIcon(RewardType type)
	{
		switch (type)
		{
			case RewardType.GOLD:
				return "gold-icon";
			case RewardType.LIVES:
				return "icon-life";
			default:
				return "icon-ruby";
		}
	}
}
