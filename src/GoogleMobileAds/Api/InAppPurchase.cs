namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Protocol that can be implemented for the handling of in app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the Android public key.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Processes completed in app purchases.
        /// </summary>
        /// <param name="result">The completed in app purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a purchase maps to a valid in app purchase.
        /// </summary>
        /// <returns><c>true</c>, if it is a valid in app purchase, <c>false</c> otherwise.</returns>
        /// <param name="sku">The SKU of the purchase.</param>
        bool IsValidPurchase(string sku);
    }

    /// <summary>
    /// Represents an in app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
