/*
 * Provides LoggerMessage helpers: a cached scope carrying a test name and id, and generated
 * methods that log one message at Trace, Debug or Information, each level with its own event id.
 * The text fills the {message} placeholder, so braces inside it stay literal. Trace entries reach
 * Serilog as Verbose, below any minimum AddSharedTestLogging can set, so they are dropped.
 */
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Jalnovik.TestTools;

/// <summary>
/// Source-generated logging shortcuts and scope helpers shared by the test logger stack.
/// </summary>
[ExcludeFromCodeCoverage]
public static partial class TestToolsLoggerExtensions
{
    /// <summary>
    /// DefineScope parses the format once; each call opens a scope whose state carries TestName and
    /// TestId.
    /// </summary>
    private static readonly Func<ILogger, string, Guid, IDisposable> TestLogScope = LoggerMessage.DefineScope<string, Guid>(
        "TestName: {TestName}, TestId: {TestId}");

    /// <summary>
    /// Creates a correlated logging scope for a test.
    /// </summary>
    public static IDisposable BeginTestLogScope(this ILogger logger, string testName, Guid testId) => TestLogScope(logger, testName, testId);

    /// <summary>
    /// Writes a structured trace-level test log message.
    /// </summary>
    [LoggerMessage(EventId = 19000, Level = LogLevel.Trace, Message = "{message}")]
    public static partial void LogTestTrace(this ILogger logger, string message, Exception? exception = null);

    /// <summary>
    /// Writes a structured debug-level test log message.
    /// </summary>
    [LoggerMessage(EventId = 29000, Level = LogLevel.Debug, Message = "{message}")]
    public static partial void LogTestDebug(this ILogger logger, string message, Exception? exception = null);

    /// <summary>
    /// Writes a structured informational-level test log message.
    /// </summary>
    [LoggerMessage(EventId = 39000, Level = LogLevel.Information, Message = "{message}")]
    public static partial void LogTestInfo(this ILogger logger, string message, Exception? exception = null);
}
