using System.Net;

namespace Jalnovik.TestTools;

/// <summary>
/// Http client handler for return expected http status code response for Hedging Handler testing
/// </summary>
/// <remarks>
/// Http client handler for return expected http status code response for Hedging Handler testing
/// </remarks>
public class MockResponseScenarioHedgingHandler(TimeSpan delay) : HttpClientHandler
{
  private bool isFirstRequest = true;

  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override async Task<HttpResponseMessage> SendAsync(
      HttpRequestMessage request,
      CancellationToken cancellationToken)
  {
    var requestUrl = request.RequestUri!.ToString();

    var isBadRequest = requestUrl.Contains("localhost/bad", StringComparison.OrdinalIgnoreCase);
    var isGoodRequest = requestUrl.Contains("localhost/good", StringComparison.OrdinalIgnoreCase);

    if (isBadRequest)
    {
      await Task.Delay(delay, cancellationToken);
      return new HttpResponseMessage(HttpStatusCode.InternalServerError)
      {
        Content = new StringContent("Bad response")
      };
    }

    if (isGoodRequest)
    {
      return new HttpResponseMessage(HttpStatusCode.OK)
      {
        Content = new StringContent("Good response")
      };
    }

    // First request: Add delay
    if (isFirstRequest)
    {
      isFirstRequest = false;
      await Task.Delay(delay, cancellationToken);
      return new HttpResponseMessage(HttpStatusCode.OK)
      {
        Content = new StringContent("Delayed first request response")
      };
    }

    // Subsequent requests: Return immediately
    return new HttpResponseMessage(HttpStatusCode.OK)
    {
      Content = new StringContent("Subsequence request response")
    };
  }
}
