using System;
using System.Globalization;

/// <summary>
/// String helpers.
/// </summary>
public static class StringExtensions
{
    private static readonly string[] Formats =
    {
        "yyyy-MM-dd HH:mm:ss",
        "yyyy-MM-ddTHH:mm:ss",
        "yyyy/MM/dd HH:mm:ss",
        "yyyy-MM-dd",
        "yyyy/MM/dd"
    };

    /// <summary>
    /// Parses a date: the server's "yyyy-MM-dd HH:mm:ss" (or yyyy/MM/dd), ISO-8601 with or without
    /// an offset (turned into local time), or what DateTime.ToString() writes on this device. Null or
    /// empty gives DateTime.MinValue.
    /// </summary>
    public static DateTime ToDateTime(this string s)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            return DateTime.MinValue;
        }
        string text = s.Trim();
        if (DateTime.TryParseExact(text, Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact))
        {
            return exact;
        }
        if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime local))
        {
            return local;
        }
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime invariant))
        {
            return invariant;
        }
        throw new FormatException($"Not a date: \"{s}\"");
    }
}
