// Stand-in for the Google Mobile Ads SDK: initialization is recorded, and a request keeps what it
// was built with so that it can be read. No ads are served.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>The app ids passed to Initialize, in order.</summary>
		public static readonly List<string> Initializations = new List<string>();
		public static void Initialize(string appId) { Initializations.Add(appId); }
	}

	public class AdRequest
	{
		public bool TagForChildDirectedTreatment { get; private set; }
		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder TagForChildDirectedTreatment(bool tag)
			{
				request.TagForChildDirectedTreatment = tag;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				request.Extras[key] = value;
				return this;
			}

			public AdRequest Build() { return request; }
		}
	}
}
