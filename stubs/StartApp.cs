// Stand-in for the StartApp ad plug-in: there is no ad service. loadAd readies one ad; back shows a
// ready ad (printed) and answers true, or answers false when none is ready.
using System;

namespace StartApp {
	public static class StartAppWrapper {
		static bool ready;

		public static void loadAd () {
			ready = true;
		}

		public static bool onBackPressed (string gameObjectName) {
			if (!ready) return false;
			ready = false;
			Console.WriteLine ("(shows an ad)");
			return true;
		}
	}
}
