// Stand-in for the Unity Ads package (UnityEngine.Monetization), an ad service: no placement is ready
// before Initialize; after it every placement is ready and Show reports at once what the viewer did.
using System;

namespace UnityEngine.Monetization {
	public enum ShowResult { Finished, Skipped, Failed }

	public class PlacementContent { }

	public class ShowAdPlacementContent : PlacementContent {
		public void Show (Action<ShowResult> callback) => callback (Monetization.viewer ());
	}

	public static class Monetization {
		public static bool isInitialized;
		// What the viewer does with a shown ad: watches it to the end, unless a test sets another result.
		public static Func<ShowResult> viewer = () => ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode) => isInitialized = true;

		public static bool IsReady (string placementId) => isInitialized;

		public static PlacementContent GetPlacementContent (string placementId) => isInitialized ? new ShowAdPlacementContent () : null;
	}
}
