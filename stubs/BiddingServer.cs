// Stand-in for the real-time bidding server: given a placeholder, a format and the bidders' names,
// it names the winner. No auction is run: the first bidder wins, and none when there is no bidder.
public static class BiddingServer
{
	public static string requestWinner(string placeholder, string format, string[] bidders)
	{
		UnityEngine.Debug.Log("BiddingServer: " + format + " for " + placeholder + " among " + string.Join(", ", bidders));
		return bidders.Length > 0 ? bidders[0] : null;
	}
}
