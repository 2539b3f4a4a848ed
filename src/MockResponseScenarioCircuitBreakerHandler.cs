using System.Net;

namespace Jalnovik.TestTools;

/// <summary>
/// Http client handler for return expected http status code response for Circuit Breaker Handler testing
/// </summary>
/// <remarks>
/// Http client handler for return expected http status code response for Circuit Breaker Handler testing
/// </remarks>
public class MockResponseScenarioCircuitBreakerHandler(int failureThreshold) : HttpClientHandler
{
  private int requestCount;

  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override Task<HttpResponseMessage> SendAsync(
      HttpRequestMessage request,
      CancellationToken cancellationToken)
  {
    requestCount++;

    return requestCount <= failureThreshold
      ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.RequestTimeout))
      : Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
  }
}
