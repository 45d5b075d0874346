using System.Collections.Generic;

/// <summary>
/// Texts of the current language by key; English is the one language shipped.
/// </summary>
public class LanguageHandler
{
    static Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "signin", "Sign In" },
        { "signout", "Sign Out" },
        { "first", "1st" },
        { "second", "2nd" },
        { "third", "3rd" },
        { "select", "Select" },
    };

    public static string GetCurrentLanguageText(string key)
    {
        return texts.ContainsKey(key) ? texts[key] : key;
    }
}
