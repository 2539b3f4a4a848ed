using System.Net;
using System.Text;
using System.Text.Json;

namespace Jalnovik.TestTools;

/// <summary>
/// Http client handler for return expected response
/// </summary>
public class MockResponseHandler : HttpClientHandler
{
  private HttpResponseMessage? ExpectedHttpResponseMessage { get; set; }

  /// <summary>
  /// Http client handler for return expected response with custom http response message
  /// </summary>
  public MockResponseHandler(
      HttpResponseMessage? expectedHttpResponseMessage = default)
  {
    ExpectedHttpResponseMessage = expectedHttpResponseMessage;
  }

  /// <summary>
  /// Http client handler for return expected http status code response
  /// </summary>
  public MockResponseHandler(
      object responseContent,
      HttpStatusCode statusCode = HttpStatusCode.OK)
  {
    ExpectedHttpResponseMessage = new HttpResponseMessage
    {
      StatusCode = statusCode,
      Content = new StringContent(JsonSerializer.Serialize(responseContent)),
    };
  }

  /// <summary>
  /// Http client handler for return expected http status code response
  /// </summary>
  public MockResponseHandler(
      HttpStatusCode statusCode,
      string stringContent,
      string mediaType)
  {
    ExpectedHttpResponseMessage = new HttpResponseMessage
    {
      StatusCode = statusCode,
      Content = new StringContent(stringContent, Encoding.UTF8, mediaType),
    };
  }
  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override Task<HttpResponseMessage> SendAsync(
    HttpRequestMessage request,
    CancellationToken cancellationToken)
  {
    return ExpectedHttpResponseMessage is null
      ? Task.Factory.StartNew(
        () => new HttpResponseMessage(HttpStatusCode.OK),
        cancellationToken,
        TaskCreationOptions.None,
        TaskScheduler.Current)
      : Task.FromResult(ExpectedHttpResponseMessage);
  }
}
