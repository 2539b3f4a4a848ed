// Ignore Spelling: Regex Json Uri

using System.Diagnostics.CodeAnalysis;

namespace Jalnovik.TestTools;

/// <summary>
/// Model use to determine the StringSyntax attribute used to say something about the strings they are annotating.
/// https://learn.microsoft.com/en-us/dotnet/api/system.diagnostics.codeanalysis.stringsyntaxattribute?view=net-10.0
/// </summary>
public class MockStringSyntaxModel {
    /// <summary>
    /// GuidFormat through DateOnlyFormat mark the string as a format specifier for that type, such
    /// as one passed to ToString, not as a value of the type; the attribute only informs tools and
    /// checks nothing, so any string or null can be assigned.
    /// </summary>
    [StringSyntax(StringSyntaxAttribute.GuidFormat)]
    public string? GuidString { get; set; }

    [StringSyntax(StringSyntaxAttribute.NumericFormat)]
    public string? NumericString { get; set; }

    [StringSyntax(StringSyntaxAttribute.TimeSpanFormat)]
    public string? TimeSpanString { get; set; }

    [StringSyntax(StringSyntaxAttribute.DateTimeFormat)]
    public string? DateTimeString { get; set; }

    [StringSyntax(StringSyntaxAttribute.TimeOnlyFormat)]
    public string? TimeOnlyString { get; set; }

    [StringSyntax(StringSyntaxAttribute.DateOnlyFormat)]
    public string? DateOnlyString { get; set; }

    /// <summary>
    /// Uri, Json, Regex and Xml instead mark the string's content itself as text in that syntax.
    /// </summary>
    [StringSyntax(StringSyntaxAttribute.Uri)]
    public string? UriString { get; set; }

    [StringSyntax(StringSyntaxAttribute.Json)]
    public string? JsonString { get; set; }

    [StringSyntax(StringSyntaxAttribute.Regex)]
    public string? RegexString { get; set; }

    [StringSyntax(StringSyntaxAttribute.Xml)]
    public string? XmlString { get; set; }
}
