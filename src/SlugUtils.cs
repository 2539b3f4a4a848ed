using System.Text.RegularExpressions;

namespace Jalnovik.TestTools;

/// <summary>
/// Turns names into URL slugs.
/// </summary>
public static partial class SlugUtils
{
    /// <summary>
    /// Lower-cases the value, with a hyphen where a lower-case letter or digit meets an upper-case one:
    /// <c>WeatherForecast</c> gives <c>weather-forecast</c>.
    /// </summary>
    public static string Slugify(this string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        return WordBoundary().Replace(value, "$1-$2").ToLowerInvariant();
    }

    [GeneratedRegex("([a-z0-9])([A-Z])", RegexOptions.CultureInvariant)]
    private static partial Regex WordBoundary();
}
