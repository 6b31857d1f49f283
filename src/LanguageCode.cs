/// <summary>
/// Languages the game ships texts for; each name is also its file name under Resources/Languages.
/// </summary>
public enum LanguageCode { EN, PL, TH }
