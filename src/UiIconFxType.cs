/// <summary>
/// UI icon effect ids starting at 1; Key is the only member.
/// </summary>
public enum UiIconFxType{
	Key=1
}
