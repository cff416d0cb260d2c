/// <summary>
/// The languages Localizator holds tables for.
/// </summary>
public enum Language {
	RUS,
	ENG
}
