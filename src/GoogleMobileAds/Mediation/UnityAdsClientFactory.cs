using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Class that represents the factory that builds instances of IUnityAdsClient.
    /// </summary>
    public class UnityAdsClientFactory
    {
        public UnityAdsClientFactory()
        {
        }

        /// <summary>
        /// Builds an instance of IUnityAdsClient.
        /// </summary>
        /// <returns>An instance of IUnityAdsClient that represents the client unity3d can work with.
        /// </returns>
        public static IUnityAdsClient UnityAdsInstance()
        {
            // Always returns the Android implementation's Instance, whatever platform runs; no
            // other client is chosen here.
            return Android.Mediation.UnityAds.UnityAdsClient.Instance;
        }
    }
}
