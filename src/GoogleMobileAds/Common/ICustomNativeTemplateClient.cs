/*
 * Internal calls on a custom native template ad: read its template id, asset names, text and image
 * bytes, and report clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// ICustomNativeTemplateClient client calls.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
