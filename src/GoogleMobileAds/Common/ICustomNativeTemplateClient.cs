/*
 * Gives access to a loaded custom-template native ad: its template id, its text and image assets
 * looked up by asset name, and click and impression reporting.
 */
#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        #region ICustomNativeTemplateClient methods

        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();

        #endregion
    }
}
