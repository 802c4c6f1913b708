// Stand-in for the Google Mobile Ads plugin: no ad is fetched or shown. A banner keeps whether it
// is loaded, shown or destroyed, and prints a line for each.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class CustomNativeTemplateAd
	{
	}

	public class BannerView
	{
		public bool loaded;
		public bool shown;
		public bool destroyed;
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("[ads] banner " + adUnitId + " loaded at " + position);
		}

		public void Show()
		{
			shown = true;
			Console.WriteLine("[ads] banner " + adUnitId + " shown");
		}

		public void Destroy()
		{
			destroyed = true;
			shown = false;
			Console.WriteLine("[ads] banner " + adUnitId + " destroyed");
		}
	}
}
