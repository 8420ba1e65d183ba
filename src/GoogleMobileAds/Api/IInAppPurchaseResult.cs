namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface allows objects, such as the object returned to indicate a successful
    /// In-App Purchase via the OnInAppPurchaseFinished method, to provides access the
    /// product ID used for the successful purchase, as well as provide a way to tell
    /// Unity that the purchase process is complete.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Indicates to the SDK that the purchase process is finished and that the shop
        /// window can be closed.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Read-only property to get the product ID used in the transaction.
        /// </summary>
        /// <value>A string with the product ID.</value>
        string ProductId { get; }
    }
}
