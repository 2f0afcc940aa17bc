using GoogleMobileAds.Common.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Class that represents the factory that builds instances of IAppLovinClient.
    /// </summary>
    public class AppLovinClientFactory
    {
        public AppLovinClientFactory()
        {
        }

        /// <summary>
        /// Builds an instance of IAppLovinClient.
        /// </summary>
        /// <returns>An instance of IAppLovinClient that represents the client unity3d can work with.
        /// </returns>
        public static IAppLovinClient AppLovinInstance()
        {
            // Always returns the Android implementation's Instance, whatever platform runs; no
            // other client is chosen here.
            return Android.Mediation.AppLovin.AppLovinClient.Instance;
        }
    }
}
