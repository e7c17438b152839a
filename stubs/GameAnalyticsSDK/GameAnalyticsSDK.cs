// Stand-in for the GameAnalytics SDK namespace: five scripts import it but use none of its types. A namespace reaches another assembly only through a type, hence the empty GameAnalytics class.
namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
	}
}
