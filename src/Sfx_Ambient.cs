/// <summary>
/// Ambient sound ids starting at 1, with zero left unnamed.
/// </summary>
public enum Sfx_Ambient{ /*0*/ Forest = 1, Tunels}
