using AwesomeAssertions;
using System.Net;
using System.Net.Http;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents the <see cref="DelegatingHandler"/> implementation that is responsible for asserting response HTTP status code.
/// </summary>
public class AssertResponseHttpStatusCodeHandler : DelegatingHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AssertResponseHttpStatusCodeHandler"/> class.
    /// </summary>
    /// <param name="expectedHttpStatusCode">The <see cref="HttpStatusCode"/> expected to be returned. Default is <see cref="HttpStatusCode.OK"/>.</param>
    public AssertResponseHttpStatusCodeHandler(
        HttpStatusCode expectedHttpStatusCode = HttpStatusCode.OK)
    {
        ExpectedHttpStatusCode = expectedHttpStatusCode;
    }

    private HttpStatusCode ExpectedHttpStatusCode { get; }

    /// <inheritdoc />
    protected override async Task<HttpResponseMessage?> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        var response = await base.SendAsync(request, cancellationToken)
            .ConfigureAwait(false);

        if (ExpectedHttpStatusCode is HttpStatusCode.OK)
        {
            var responseContent = await response.Content.ReadAsStringAsync(cancellationToken)
                .ConfigureAwait(false);

            response.IsSuccessStatusCode.Should().BeTrue(
                "the request should succeed but returned status code {0} with content {1}", response.StatusCode, responseContent);
        }
        else
        {
            response.StatusCode.Should().Be(ExpectedHttpStatusCode);
        }

        return response;
    }
}
