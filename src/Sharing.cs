using UnityEngine;
using System;

public class Sharing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Facebook.
	/// </summary>
	public void FaceBook(){
		// EscapeUriString keeps reserved characters such as / and ? as they are, escaping only
		// spaces and the like.
		string url = "https://www.facebook.com/sharer/sharer.php?u="+ Uri.EscapeUriString(ConsoliAds.Instance.RateUsURL());

		Application.OpenURL (url);
	}

	/// <summary>
	/// Twitter
	/// </summary>
	public void Twitter(){
		string url = "http://twitter.com/home?status="+ Uri.EscapeUriString(ConsoliAds.Instance.RateUsURL());

		Application.OpenURL (url);
	}

	/// <summary>
	/// Method to open other games link.
	/// </summary>
	public void GameLink(string gameLink){
		// TrimEnd with no arguments removes only trailing whitespace; leading spaces still reach
		// OpenURL.
		gameLink = gameLink.TrimEnd ();

		Application.OpenURL (gameLink);
	}
}
