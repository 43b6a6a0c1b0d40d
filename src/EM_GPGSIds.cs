/// <summary>
/// EM GPGS identifiers.
/// </summary>
public static class EM_GPGSIds
{
	/// <summary>
	/// Each constant pairs a readable member name with its identifier string; being const, the
	/// string is copied into any code that uses it at compile time.
	/// </summary>
	public const string achievement_release_the_kraken = "ACHIEVEMENT_ID_RELEASE_THE_KRAKEN";
	public const string achievement_you_must_be_tired = "ACHIEVEMENT_ID_YOU_MUST_BE_TIRED";
	public const string achievement_are_you_rich = "ACHIEVEMENT_ID_ARE_YOU_RICH";
	/// <summary>
	/// The only leaderboard identifier here; every other constant names an achievement.
	/// </summary>
	public const string leaderboard_defend_the_title = "LEADERBOARD_ID_DEFEND_THE_TITLE";
	public const string achievement_nobody_can_steal_you = "ACHIEVEMENT_ID_NOBODY_CAN_STEAL_YOU";
	public const string achievement_your_first_championship = "ACHIEVEMENT_ID_YOUR_FIRST_CHAMPIONSHIP";
}
