namespace Service.Language;

/// <summary>
/// The screen languages. The start names them by code form, the language picker by name;
/// both name one language.
/// </summary>
public enum Iso639languages
{
    TWO_LETTER = 0,
    ENGLISH = TWO_LETTER,
    THREE_LETTER,
    FRENCH = THREE_LETTER,
    SPANISH_LETTER,
    SPANISH = SPANISH_LETTER,
}
