// Stand-in for the Google Mobile Ads plugin: no ad is fetched or shown. A banner prints a line when
// it is loaded, shown or destroyed.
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
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[ads] banner " + adUnitId + " loaded at " + position);
		}

		public void Show()
		{
			Console.WriteLine("[ads] banner " + adUnitId + " shown");
		}

		public void Destroy()
		{
			Console.WriteLine("[ads] banner " + adUnitId + " destroyed");
		}
	}
}
