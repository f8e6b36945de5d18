// Stand-in for the Unity Ads service: no ads are served here, it only says what it would show.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize(string gameId) => isInitialized = true;

		public static bool IsReady() => isInitialized;

		public static void Show() => Debug.Log("Unity video ad shows");
	}
}
