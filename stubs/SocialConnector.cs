// Stand-in for the share plugin (SocialConnector): the phone's share sheet is not here, so it writes
// the text, link and image that would be shared.
using System;

public static class SocialConnector {
	public static void Share (string text, string url, string textureUrl) {
		Console.WriteLine ("share: " + text.Replace ("\n", "\\n") + " | " + url + " | " + textureUrl);
	}
}
