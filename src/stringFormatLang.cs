/// <summary>
/// Language choices, Russian or English, for string formatting.
/// </summary>
public enum stringFormatLang {
    Russian,
    English
}
