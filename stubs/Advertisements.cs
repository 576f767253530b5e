// A stand-in for Unity Ads, not the service: no network; an ad is ready once initialized, and
// showing one is recorded and logged.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static string gameId { get; private set; }
		public static int adsShown { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			isInitialized = true;
			Debug.Log("Unity Ads initialized: " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady() => isInitialized;

		/// <summary>
		/// This only counts and logs; Unity Ads plays an ad.
		/// </summary>
		public static void Show()
		{
			adsShown++;
			Debug.Log("Ad shown");
		}

		// A new process, as a test begins.
		public static void Reset()
		{
			isInitialized = false;
			gameId = null;
			adsShown = 0;
		}
	}
}
