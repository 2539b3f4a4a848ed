/*
 * Delegating handler that logs each outgoing HTTP request and its response around the inner
 * handler's call, inside a logging scope keyed by a fresh version 7 GUID.
 */
using Microsoft.Extensions.Logging;
using Jalnovik.DevTools;

namespace Jalnovik.TestTools;

/// <summary>
/// Logs HTTP requests and responses.
/// </summary>
public class DebugHttpClientPipelineHandler(ILogger<DebugHttpClientPipelineHandler> logger) : DelegatingHandler
{
  /// <summary>
  /// Send HTTP request message
  /// </summary>
  protected override async Task<HttpResponseMessage> SendAsync(
      HttpRequestMessage request,
      CancellationToken cancellationToken)
  {
    using var scope = logger.BeginOperationScope(nameof(DebugHttpClientPipelineHandler), Guid.CreateVersion7());
    try
    {
      logger.LogHttpRequestMessage(request);
      var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
      logger.LogHttpResponseMessage(response);
      return response;
    }
    catch (Exception ex)
    {
      // Any failure from the inner pipeline, including cancellation, is logged and then rethrown
      // with its original stack trace.
      logger.LogError(ex, "");
      throw;
    }
  }
}
