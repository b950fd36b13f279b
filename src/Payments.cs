using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's products: their prices and what each gives. Purchases go through
/// The.paymentService; the store's paid answer arrives as PurchaseMade, which credits it.
/// </summary>
public static class Payments
{
	private static readonly Dictionary<PurchaseKind, string> prices = new Dictionary<PurchaseKind, string>
	{
		{ PurchaseKind.premium_account, "4.99" },
		{ PurchaseKind.no_ads, "1.99" },
		{ PurchaseKind.rubies_small, "0.99" },
		{ PurchaseKind.rubies_medium, "4.99" },
		{ PurchaseKind.rubies_large, "9.99" }
	};

	private static readonly Dictionary<PurchaseKind, int> values = new Dictionary<PurchaseKind, int>
	{
		{ PurchaseKind.premium_account, 1 },
		{ PurchaseKind.no_ads, 1 },
		{ PurchaseKind.rubies_small, 10 },
		{ PurchaseKind.rubies_medium, 60 },
		{ PurchaseKind.rubies_large, 150 }
	};

	public static void Purchase(PurchaseKind kind)
	{
		Debug.Log("Purchase requested: " + kind);
		The.paymentService.Purchase(kind);
	}

	/// <summary>
	/// Credits a paid purchase: premium_account and no_ads switch the account flag on, the ruby
	/// packs add value rubies. paid is what the store reports as paid (0 when it does not say).
	/// </summary>
	public static void PurchaseMade(PurchaseKind kind, int paid, int value)
	{
		Debug.Log("Purchase made: " + kind + " paid: " + paid + " value: " + value);
		switch (kind)
		{
			case PurchaseKind.premium_account:
				Wealth.Add(WealthType.PREMIUM, value);
				break;
			case PurchaseKind.no_ads:
				Wealth.Add(WealthType.NO_ADS, value);
				break;
			default:
				Wealth.Add(WealthType.RUBIES, value);
				break;
		}
		Saves.SaveProgressToServer();
	}

	public static string GetItemPrice(PurchaseKind kind)
	{
		return Payments.prices[kind];
	}

	public static int GetItemValue(PurchaseKind kind)
	{
		return Payments.values[kind];
	}

	/// <summary>
	/// The player's id, as shown for support and sent with requests: the server's user id once
	/// logged in, else the payment service's id.
	/// </summary>
	public static string GetClientSystemUid()
	{
		return (Auth.currentAuth != null) ? Auth.currentAuth.uid : The.paymentService.GetClientIdToDisplay();
	}
}
