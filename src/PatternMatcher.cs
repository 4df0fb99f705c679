/*
 * Reports whether text contains an http or https URL anywhere, matched case-insensitively,
 * building the regex on each call.
 */
using System.Text.RegularExpressions;

public static class PatternMatcher
{
    /// <summary>
    /// URL을 검사합니다.
    /// </summary>
    public static bool MatchesPattern(string text)
    {
        string pattern = @"https?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
        Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
        return r.IsMatch(text);
    }
}
