namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of the in-app purchase.
        /// </summary>
        /// <value>The product ID of the in-app purchase.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution.
        /// </summary>
        /// <param name="resolution">Resolution of custom in-app purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
		
	/// <summary>
	/// Protocol consumer can implement for the handling of custom in-app purchases.
	/// </summary>
	public interface ICustomInAppPurchaseProcessor
	{
		/// <summary>
		/// Processes the in-app purchase.
		/// </summary>
		/// <param name="purchase">The in-app purchase object to process.</param>
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
