namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    /// <remarks>Used with <see cref="AdRequest.Builder"/> to provide the gender
    /// of the user.</remarks>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female
    }

    /// <summary>
    /// Represents the position at which to place ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom of the Screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Top left corder of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Top right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Bottom right corner of the screen.
        /// </summary>
        BottomRight
    }
		
	/// <summary>
	/// Purchase resolution type for custom in-app purchase.
	/// </summary>
	public enum PurchaseResolutionType
	{
		/// <summary>
		/// Indicates that the in-app purchase failed.
		/// </summary>
		Failure,
		/// <summary>
		/// Indicates that the in-app purchase was successful.
		/// </summary>
		Success,
		/// <summary>
		/// Indicates that the in-app purchase was cancelled.
		/// </summary>
		Cancelled,
		/// <summary>
		/// Indicates that the in-app purchase request was invalid.
		/// </summary>
		InvalidProduct
	}
		
	/// <summary>
	/// Represents supported native ad templates.
	/// </summary>
	public enum NativeAdType
	{
        /// <summary>
        /// Represents a Custom Native Template Ad.
        /// </summary>
        CustomTemplate,
    }
}
