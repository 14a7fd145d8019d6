using System;

/// <summary>
/// The short name of a LanguageKind, as the language selector shows it.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ShortLanguageAttribute : Attribute
{
    public string ShortName { get; private set; }

    public ShortLanguageAttribute(string shortName)
    {
        ShortName = shortName;
    }
}
