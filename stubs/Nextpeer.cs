// Stand-in for the Nextpeer tournament SDK: its calls log what they receive, and the host raises
// the service's events through the public static delegates.
using UnityEngine;

public static class Nextpeer
{
	public static Action<NPTournamentStartDataContainer> DidTournamentStartWithDetails;
	public static Action DidTournamentEnd, DashboardDidDisappear, DashboardDidReturnToGame;

	public static void Init(string gameKey, NPGameSettings settings) => Debug.Log("Nextpeer.Init " + gameKey);
	public static void AddWhitelistTournament(string tournamentId) => Debug.Log("Nextpeer.AddWhitelistTournament " + tournamentId);
	public static void LaunchDashboard() => Debug.Log("Nextpeer.LaunchDashboard");
	public static void ReportScoreForCurrentTournament(uint score) => Debug.Log("Nextpeer.ReportScoreForCurrentTournament " + score);
	public static void ReportControlledTournamentOverWithScore(uint score) => Debug.Log("Nextpeer.ReportControlledTournamentOverWithScore " + score);
	public static void ReportForfeitForCurrentTournament() => Debug.Log("Nextpeer.ReportForfeitForCurrentTournament");
}

public enum NPNotificationPosition { BOTTOM }
public enum NPRankingDisplayAlignment { RIGHT }
public enum NPRankingDisplayStyle { SPINNER }

public class NPGameSettings
{
	public NPNotificationPosition NotificationPosition;
	public NPRankingDisplayAlignment RankingDisplayAlignment;
	public NPRankingDisplayStyle RankingDisplayStyle;
}

public class NPTournamentStartDataContainer { }
