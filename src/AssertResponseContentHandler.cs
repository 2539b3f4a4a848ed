/*
 * Delegating HTTP handler that lets the inner handler respond, then deserializes the JSON body as
 * T and runs a caller-supplied async assertion on it. An empty body, or one that reads as null,
 * fails the test unless empty or null responses are allowed. The response is then handed back to
 * the caller.
 */
using AwesomeAssertions;
using System.Net.Http.Json;

namespace Jalnovik.TestTools;

public class AssertResponseContentHandler<T>(Func<T, Task>? assertion, bool allowNullOrEmptyResponse = false) : DelegatingHandler
{
    private Func<T, Task>? Assertion { get; } = assertion;
    private bool AllowNullOrEmptyResponse { get; } = allowNullOrEmptyResponse;

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        if (Assertion is not null)
        {
            // Buffering lets the body be read here and still be read again by the caller.
            await response.Content.LoadIntoBufferAsync(cancellationToken).ConfigureAwait(false);
            if (response.Content is { Headers.ContentLength: > 0 })
            {
                var content = await response.Content.ReadFromJsonAsync<T>(cancellationToken).ConfigureAwait(false);
                if (!AllowNullOrEmptyResponse)
                    content.Should().NotBeNull();
                await Assertion(content!).ConfigureAwait(false);
            }
            else
            {
                if (!AllowNullOrEmptyResponse)
                    response.Content?.Headers.ContentLength.Should().BeGreaterThan(0, "response content was expected to contain JSON content");
            }
        }
        return response;
    }
}
