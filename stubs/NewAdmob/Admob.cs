// Stands in for the NewAdmob ad plug-in. There is no ad network here: it remembers the ad units it was given
// and counts the ads it was asked to show.
namespace NewAdmob {
	public static class Admob {
		public static string bannerUnit, interstitialUnit;
		public static int interstitialsShown, exitInterstitialsShown;
		public static Ad Interstitial = new Ad ();

		public static void BannerStart (string unit) { bannerUnit = unit; }
		public static void InterstitialStart (string unit) { interstitialUnit = unit; }
		public static void ShowInterstitial () { interstitialsShown++; }
		public static void ShowExitInterstitial () { exitInterstitialsShown++; }

		internal static void Reset () {
			bannerUnit = interstitialUnit = null;
			interstitialsShown = exitInterstitialsShown = 0;
			Interstitial = new Ad ();
		}
	}

	public class Ad {
		// No ad ever loads here; only a test's own call sets it.
		public bool loaded;

		public bool IsLoaded () { return loaded; }
	}
}
