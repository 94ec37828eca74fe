using GoogleMobileAds.Common;
using sku = System.String;

namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Interface for Custom In-App Purchases registered 
  /// by delegating an ICustomInAppPurchaseProcessor in an AdRequest.
  /// </summary>
  public interface ICustomInAppPurchase
  {
    /// <summary>
    /// Gets the product id of the purchase.
    /// </summary>
    /// <value>The product id of the purcahse.</value>
    string ProductId { get; }

    /// <summary>
    /// Records the resolution of the purchase.
    /// </summary>
    /// <param name="resolution">
    /// Indicates the resolution of the purchase.
    /// Will not accept invalid PurchaseResolutionType, for example (Unknown).
    /// </param>
    void RecordResolution(PurchaseResolutionType resolution);
  }
}
