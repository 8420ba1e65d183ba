/*
 * Internal counterpart of IInAppPurchaseHandler's two methods: report a finished purchase and ask
 * whether a SKU is valid.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{

    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(String sku);
    }
}
