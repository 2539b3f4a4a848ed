using System.Net;

namespace Jalnovik.TestTools;

/// <summary>
/// Http client handler for return expected http status code response for Resilience Handler testing
/// </summary>
/// <remarks>
/// Http client handler for return expected http status code response for Resilience Handler testing
/// </remarks>
public class MockResponseScenarioResilienceHandler(int maxFailedRetries, TimeSpan delay) : HttpClientHandler
{
  private int requestCount;

  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override async Task<HttpResponseMessage> SendAsync(
      HttpRequestMessage request,
      CancellationToken cancellationToken)
  {
    requestCount++;

    if (requestCount <= maxFailedRetries)
    {
      return new HttpResponseMessage(HttpStatusCode.TooManyRequests);
    }

    await Task.Delay(delay, cancellationToken)
      .ConfigureAwait(false);
    return new HttpResponseMessage(HttpStatusCode.OK)
    {
      Content = new StringContent($"Success after {requestCount} retries")
    };
  }
}
