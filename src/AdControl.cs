using GoogleMobileAds.Api;

/// <summary>
/// The banner at the bottom of the game screen.
/// </summary>
public class AdControl {
	private const string adUnitId = "banner-ad-unit";

	private BannerView bannerView;

	public void requestBanner() {
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void showBanner() {
		bannerView.Show ();
	}

	public void destoryBanner() {
		bannerView.Destroy ();
	}
}
