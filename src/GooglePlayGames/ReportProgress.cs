/*
 * Delegate that reports an id's progress and returns success through a bool callback.
 */
namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress,
		System.Action<bool> callback);
}
