// Stand-in for the in-app billing plug-in of an Android library: not rebuilt; billing is supported and every purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
	/// <summary>Every product asked for, in order (for tests).</summary>
	public static readonly List<string> Purchases = new List<string>();

	public static void init(string publicKey)
	{
		IABAndroidManager.billingSupported(true);
	}

	/// <summary>Nothing is ever paid: the purchase fails on the next frame, as the store's answer comes back later.</summary>
	public static void purchaseProduct(string productId)
	{
		Purchases.Add(productId);
		GameObject go = GameObject.Find("IABAndroidManager");
		IABAndroidManager manager = go == null ? null : go.GetComponent<IABAndroidManager>();
		if (manager == null)
			manager = new GameObject("IABAndroidManager").AddComponent<IABAndroidManager>();
		manager._unpaid.Add(productId);
	}

	public static void Reset() { Purchases.Clear(); IABAndroidManager.Reset(); }
}

/// <summary>Receives the store's answers and raises them as events.</summary>
public class IABAndroidManager : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent, purchaseFailedEvent, purchaseCancelledEvent;
	internal readonly List<string> _unpaid = new List<string>();

	internal static void billingSupported(bool supported) { billingSupportedEvent?.Invoke(supported); }

	/// <summary>For tests only: a paid purchase as the store would report it. Nothing in the game, host or stand-ins calls it.</summary>
	public static void RaisePurchaseSucceeded(string productId) { purchaseSucceededEvent?.Invoke(productId, null); }

	void Update()
	{
		string[] unpaid = _unpaid.ToArray();
		_unpaid.Clear();
		foreach (string productId in unpaid) {
			Debug.Log("[IABAndroid]: " + productId + " not paid");
			purchaseFailedEvent?.Invoke(productId, null);
		}
	}

	internal static void Reset() { billingSupportedEvent = null; purchaseSucceededEvent = purchaseFailedEvent = purchaseCancelledEvent = null; }
}
