/*
 * Provides LoggerMessage helpers for HTTP debugging: a cached scope carrying an operation name and
 * id, and generated methods that log a request's method and URI, and a response's status code with
 * its request's method and URI, at Information.
 */
using Microsoft.Extensions.Logging;

namespace Jalnovik.DevTools;

/// <summary>
/// Source-generated logging helpers for HTTP request and response debugging.
/// </summary>
public static partial class DevToolsLoggerExtensions
{
    private static readonly Func<ILogger, string, Guid, IDisposable?> OperationScope = LoggerMessage.DefineScope<string, Guid>(
        "OperationName: {OperationName}, OperationId: {OperationId}");

    /// <summary>
    /// Creates a logging scope for one operation.
    /// </summary>
    public static IDisposable? BeginOperationScope(this ILogger logger, string operationName, Guid operationId) => OperationScope(logger, operationName, operationId);

    /// <summary>
    /// Logs the method and URI of an HTTP request.
    /// </summary>
    public static void LogHttpRequestMessage(this ILogger logger, HttpRequestMessage request)
    {
        ArgumentNullException.ThrowIfNull(request);

        LogHttpRequest(logger, request.Method, request.RequestUri);
    }

    /// <summary>
    /// Logs the status code of an HTTP response with its request's method and URI.
    /// </summary>
    public static void LogHttpResponseMessage(this ILogger logger, HttpResponseMessage response)
    {
        ArgumentNullException.ThrowIfNull(response);

        LogHttpResponse(logger, (int)response.StatusCode, response.RequestMessage?.Method, response.RequestMessage?.RequestUri);
    }

    [LoggerMessage(EventId = 49001, Level = LogLevel.Information, Message = "HTTP request {HttpMethod} {RequestUri}")]
    private static partial void LogHttpRequest(ILogger logger, HttpMethod httpMethod, Uri? requestUri);

    [LoggerMessage(EventId = 49002, Level = LogLevel.Information, Message = "HTTP response {StatusCode} for {HttpMethod} {RequestUri}")]
    private static partial void LogHttpResponse(ILogger logger, int statusCode, HttpMethod? httpMethod, Uri? requestUri);
}
