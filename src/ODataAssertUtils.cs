using System;
using System.Text.Json;
using AwesomeAssertions;
using AwesomeAssertions.Primitives;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides extension methods for asserting OData response content.
/// </summary>
public static class ODataAssertUtils
{
    private const string ODataContextPropertyName = "@odata.context";
    private const string ODataCountPropertyName = "@odata.count";
    private const string ODataNextLinkPropertyName = "@odata.nextLink";
    private const string ODataValuePropertyName = "value";

    /// <summary>
    /// Asserts that the specified content contains an OData context token.
    /// </summary>
    /// <remarks>
    /// The assertion is case-insensitive.
    /// </remarks>
    /// <param name="content">The content to inspect.</param>
    public static void AssertODataContext(this string content)
    {
        ArgumentNullException.ThrowIfNull(content);

        content.ToUpperInvariant().Should().Contain(ODataContextPropertyName.ToUpperInvariant());
    }

    /// <summary>
    /// Asserts that the OData count value in the specified JSON content matches the expected count.
    /// </summary>
    /// <param name="content">The JSON content to inspect.</param>
    /// <param name="expectedCount">The expected count value.</param>
    public static void AssertODataCount(this string content, int expectedCount)
    {
        using var document = ParseContent(content);

        document.RootElement.TryGetProperty(ODataCountPropertyName, out var countElement).Should().BeTrue(
            $"expected property '{ODataCountPropertyName}' to be present");

        countElement.GetInt32().Should().Be(expectedCount);
    }

    /// <summary>
    /// Asserts that the specified JSON content contains an OData array value of the expected length.
    /// </summary>
    /// <param name="content">The JSON content to inspect.</param>
    /// <param name="expectedLength">The expected number of elements in the <c>value</c> array.</param>
    public static void AssertODataValueLength(this string content, int expectedLength)
    {
        using var document = ParseContent(content);

        var valueElement = GetRequiredProperty(document.RootElement, ODataValuePropertyName);
        valueElement.ValueKind.Should().Be(JsonValueKind.Array);
        valueElement.GetArrayLength().Should().Be(expectedLength);
    }

    /// <summary>
    /// Asserts that the JSON content contains a non-empty OData value array.
    /// </summary>
    /// <param name="content">The JSON content to inspect.</param>
    public static void AssertHasODataValue(this string content)
    {
        using var document = ParseContent(content);

        var valueElement = GetRequiredProperty(document.RootElement, ODataValuePropertyName);
        valueElement.ValueKind.Should().Be(JsonValueKind.Array);
        valueElement.EnumerateArray().Should().NotBeEmpty();
    }

    /// <summary>
    /// Asserts that the JSON content contains an OData next link that is not empty.
    /// </summary>
    /// <param name="content">The JSON content to inspect.</param>
    public static void AssertHasODataNextLink(this string content)
    {
        using var document = ParseContent(content);

        var nextLinkElement = GetRequiredProperty(document.RootElement, ODataNextLinkPropertyName);
        nextLinkElement.ValueKind.Should().Be(JsonValueKind.String);
        nextLinkElement.GetString().Should().NotBeNullOrWhiteSpace();
    }

    /// <summary>
    /// Asserts that the JSON content contains the expected OData next link.
    /// </summary>
    /// <param name="content">The JSON content to inspect.</param>
    /// <param name="expectedNextLink">The expected next link value.</param>
    public static void AssertODataNextLink(this string content, string expectedNextLink)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(expectedNextLink);

        using var document = ParseContent(content);

        var nextLinkElement = GetRequiredProperty(document.RootElement, ODataNextLinkPropertyName);
        nextLinkElement.ValueKind.Should().Be(JsonValueKind.String);
        nextLinkElement.GetString().Should().Be(expectedNextLink);
    }

    private static JsonDocument ParseContent(string content)
    {
        ArgumentNullException.ThrowIfNull(content);

        return JsonDocument.Parse(content);
    }

    private static JsonElement GetRequiredProperty(JsonElement root, string propertyName)
    {
        root.TryGetProperty(propertyName, out var property).Should().BeTrue(
            $"expected property '{propertyName}' to be present");

        return property;
    }
}
