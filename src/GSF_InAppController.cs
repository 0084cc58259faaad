using System;
using UnityEngine;

/// <summary>
/// Buys and restores the in-app products through the store.
/// </summary>
public class GSF_InAppController
{
	private static GSF_InAppController instance;

	/// <summary>
	/// Product ids by index; 0 removes ads.
	/// </summary>
	public string[] ProductIDs = { "remove_ads" };

	public static GSF_InAppController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GSF_InAppController();
			}
			return instance;
		}
	}

	public void BuyInAppProduct(int index)
	{
		if (AppStore.Purchase(ProductIDs[index]))
		{
			ApplyProduct(index);
		}
		else
		{
			Debug.Log("Purchase of " + ProductIDs[index] + " was not completed");
		}
	}

	public void RestorePurchases()
	{
		foreach (string productID in AppStore.Restore())
		{
			ApplyProduct(Array.IndexOf(ProductIDs, productID));
		}
	}

	void ApplyProduct(int index)
	{
		if (index == 0)
		{
			GSF_AdsManager.RemoveAdvertisements();
		}
	}
}
