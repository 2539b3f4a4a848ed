using System.Collections.Frozen;
using System.Net.Http;
using AwesomeAssertions;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents the <see cref="DelegatingHandler"/> implementation that is responsible for asserting response HTTP headers.
/// </summary>
public class AssertResponseHttpHeaderHandler : DelegatingHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AssertResponseHttpHeaderHandler"/> class.
    /// </summary>
    /// <param name="expectedHeaders">A dictionary containing expected response HTTP headers.</param>
    public AssertResponseHttpHeaderHandler(IDictionary<string, string> expectedHeaders)
    {
        ExpectedHeaders = expectedHeaders.ToFrozenDictionary();
    }

    private IDictionary<string, string> ExpectedHeaders { get; }

    /// <inheritdoc />
    protected override async Task<HttpResponseMessage?> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

        foreach (var expectedHeader in ExpectedHeaders)
        {
            (response.Headers.TryGetValues(expectedHeader.Key, out var actualValues)
                || response.Content.Headers.TryGetValues(expectedHeader.Key, out actualValues))
                .Should().BeTrue($"response header {expectedHeader.Key} should exist");
            actualValues.Should().Contain(expectedHeader.Value);
        }

        return response;
    }
}
