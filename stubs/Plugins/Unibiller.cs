// Stand-in for Unibiller (Unibill, the store billing plugin): every purchase answers UNPAID (the store reports it failed), unless a test's own call to AnswerPaid armed a paid answer for that product.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Unibiller
{
	private static List<string> paidAnswers = new List<string>();

	/// <summary>
	/// A test's own call: the next purchase of productId answers paid.
	/// </summary>
	public static void AnswerPaid(string productId)
	{
		Unibiller.paidAnswers.Add(productId);
	}

	public static void initiatePurchase(string productId, Action<bool> onResult)
	{
		bool paid = Unibiller.paidAnswers.Remove(productId);
		Debug.Log("Unibiller: purchase of " + productId + (paid ? " paid" : " failed (unpaid)"));
		onResult(paid);
	}
}
