// Stand-in for the app store's in-app billing. Every purchase answers unpaid and a restore owns
// nothing; only a test's own call to SetPaid marks a product paid.
using System.Collections.Generic;
using System.Linq;

public static class AppStore
{
	static readonly HashSet<string> paid = new HashSet<string>();

	public static void SetPaid(string productId, bool isPaid)
	{
		if (isPaid)
			paid.Add(productId);
		else
			paid.Remove(productId);
	}

	/// <summary>True when the store took payment for the product.</summary>
	public static bool Purchase(string productId) { return paid.Contains(productId); }

	/// <summary>The products this user owns.</summary>
	public static string[] Restore() { return paid.ToArray(); }
}
