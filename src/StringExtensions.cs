using System;

/// <summary>
/// Provides some handy tools for the .net String class
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Unescapes XML characters.
    /// </summary>
    /// <param name="s">The string to unescape.</param>
    /// <returns>The unescaped string provided.</returns>
    public static string UnescapeXML(this string s)
    {
        if (string.IsNullOrEmpty(s)) { return s; }

        string returnString = s;
        returnString = returnString.Replace("&apos;", "'");
        returnString = returnString.Replace("&quot;", "\"");
        returnString = returnString.Replace("&gt;", ">");
        returnString = returnString.Replace("&lt;", "<");
        returnString = returnString.Replace("&amp;", "&");

        return returnString;
    }
}
