/// <summary>
/// Seven languages numbered 0 to 6, each tagged by a ShortLanguage attribute holding a short label
/// string.
/// </summary>
public enum LanguageKind
{
	[ShortLanguage("ENG")]
	English = 0,
	[ShortLanguage("中文")]
	Chinese = 1,
	[ShortLanguage("日本語")]
	Japanese = 2,
	[ShortLanguage("РУC")]
	Russian = 3,
	[ShortLanguage("ESP")]
	Spanish = 4,
	[ShortLanguage("POR")]
	Portuguese = 5,
	[ShortLanguage("العربية")]
	Arabic = 6,
}
