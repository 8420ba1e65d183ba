using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface must be implemented by all classes that can handle In-App Purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// This method gets invoked once a successful In-App Purchase is finished.
        /// </summary>
        /// <param name="result">Provides access to the product ID of the purchased item and provides a way to tell if complete or not.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// This method checks if the requested SKU is valid.
        /// </summary>
        /// <param name="sku">The product ID to check against.</param>
        /// <returns>A value indicating if the SKU is valid or not.</returns>
        bool IsValidPurchase(String sku);

        /// <summary>
        /// Property to retrieve the Android public key for a given application.
        /// retrieve from the Android Market.
        /// </summary>
        /// <value>A string representing the public key for the Android app that's requesting an In-App Purchase</value>
        string AndroidPublicKey { get; }
    }
}
