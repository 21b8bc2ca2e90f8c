// Stand-in for the icon ad SDK (IMobileSdkAdsUnityPlugin): an ad service, not rebuilt. Showing the
// icons, or changing their visibility, writes one line saying what would be shown.
using System;

public class IMobileIconParams {
	public int iconNumber;
	public bool iconTitleShadowEnable;
}

public static class IMobileSdkAdsUnityPlugin {
	public enum AdType { Icon }

	private static int lastAdViewId;

	public static void registerInline (string publisherId, string mediaId, string spotId) {
	}

	public static void start (string spotId) {
	}

	public static int show (string spotId, AdType adType, int left, int top, IMobileIconParams iconParams) {
		Console.WriteLine ("ad: " + iconParams.iconNumber + " icon ads shown at (" + left + ", " + top + ")");
		return ++lastAdViewId;
	}

	public static void setVisibility (int adViewId, bool visible) {
		Console.WriteLine ("ad: icon ad " + adViewId + (visible ? " shown" : " hidden"));
	}
}
