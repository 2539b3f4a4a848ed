using System.Net;

namespace Jalnovik.TestTools;

/// <summary>
/// Http client handler for return expected http status response
/// </summary>
public class MockResponseStatusHandler(HttpStatusCode expectedHttpStatusCode = HttpStatusCode.OK) : HttpClientHandler
{
  private HttpStatusCode ExpectedHttpStatusCode { get; } = expectedHttpStatusCode;

  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override Task<HttpResponseMessage> SendAsync(
    HttpRequestMessage request,
    CancellationToken cancellationToken)
  {
    return Task.Factory.StartNew(
        () => new HttpResponseMessage(ExpectedHttpStatusCode),
        cancellationToken,
        TaskCreationOptions.None,
        TaskScheduler.Current);
  }
}
