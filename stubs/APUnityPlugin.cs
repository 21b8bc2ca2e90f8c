// Stand-in for the app-promotion wall ad SDK (APUnityPlugin): an ad service, not rebuilt. Showing the
// wall writes one line saying what would be shown.
using System;
using System.Collections.Generic;

public class APUnityPluginSetting {
	public const string iOSAppkey = "iOSAppkey";
	public const string onStatusArea = "onStatusArea";
	public const string orientation = "orientation";
	public const string isClose = "isClose";
	public const string AndroidAppKey = "AndroidAppKey";

	internal Dictionary<string, object> param = new Dictionary<string, object> ();

	public void setParam (string key, object value) {
		param [key] = value;
	}
}

public static class APUnityPlugin {
	public static void ShowAppliPromotionWall (APUnityPluginSetting setting) {
		Console.WriteLine ("ad: app promotion wall shown (" + setting.param [APUnityPluginSetting.orientation] + ")");
	}
}
