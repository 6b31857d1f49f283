/// <summary>
/// Fade screen states FadeIn, FadeOut and FadeMiddle, valued 0 to 2.
/// </summary>
public enum FadeScreen{FadeIn, FadeOut, FadeMiddle}
