/// <summary>
/// The last score sent to the leaderboard, kept with the progress.
/// </summary>
public class GCScore {
	public static int _lastSentAmount = 0;
}
