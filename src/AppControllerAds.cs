public class AppControllerAds {
	public static bool isAdmobIntLoading, isAdMobBannerShowing, PutOffLogs;
}
