using GoogleMobileAds.Common.Mediation.InMobi;

namespace GoogleMobileAds.Mediation
{

    /// <summary>
    /// Class that represents the factory that builds instances of IInMobiClient.
    /// </summary>
    public class InMobiClientFactory
    {
        public InMobiClientFactory()
        {
        }

        /// <summary>
        /// Builds an instance of IInMobiClient.
        /// </summary>
        /// <returns>An instance of IInMobiClient that represents the client unity3d can work with.
        /// </returns>
        public static IInMobiClient InMobiInstance()
        {
            // Always returns the Android implementation's Instance, whatever platform runs; no
            // other client is chosen here.
            return Android.Mediation.InMobi.InMobiClient.Instance;
        }
    }
}
