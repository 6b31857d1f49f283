/// <summary>
/// Constant ids of five secret-story achievements for Google Play Games Services. Callers refer to
/// these names instead of repeating the string literals.
/// </summary>
public static class GPGSIds {
	public const string achievement_secret_story_iii = "ACHIEVEMENT_ID_SECRET_STORY_III";
	public const string achievement_secret_story_ii = "ACHIEVEMENT_ID_SECRET_STORY_II";
	public const string achievement_secret_story_iv = "ACHIEVEMENT_ID_SECRET_STORY_IV";
	public const string achievement_secret_story_i = "ACHIEVEMENT_ID_SECRET_STORY_I";
	public const string achievement_secret_story_v = "ACHIEVEMENT_ID_SECRET_STORY_V";
}
