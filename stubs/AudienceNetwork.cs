// Stand-in for the Audience Network SDK's banner view. No ads are served: LoadAd raises the load
// event for a non-empty placement id and the fail event otherwise; Show raises the impression.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }
	public enum AdPosition { TOP, BOTTOM }

	public class AdView
	{
		/// <summary>The banner on screen, null while none is shown.</summary>
		public static AdView Showing;
		public readonly string placementId;
		public readonly AdSize size;
		public AdPosition position;

		public event Action AdViewDidLoad;
		public event Action<string> AdViewDidFailWithError;
		public event Action AdViewWillLogImpression;
		public event Action AdViewDidClick;

		public AdView(string placementId, AdSize size)
		{
			this.placementId = placementId;
			this.size = size;
		}

		public void Register(GameObject gameObject) { }

		public void LoadAd()
		{
			if (string.IsNullOrEmpty(placementId))
				AdViewDidFailWithError?.Invoke("No placement id");
			else
				AdViewDidLoad?.Invoke();
		}

		public void Show(AdPosition position)
		{
			this.position = position;
			Showing = this;
			Debug.Log("AudienceNetwork: banner " + size + " shown at " + position);
			AdViewWillLogImpression?.Invoke();
		}

		/// <summary>Plays the user's tap on the banner.</summary>
		public void Click() { AdViewDidClick?.Invoke(); }

		public void Dispose()
		{
			if (Showing == this)
				Showing = null;
		}
	}
}
