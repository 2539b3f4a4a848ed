/*
 * Serilog enricher adding machine name, thread id, elapsed milliseconds of the current test scope
 * and, under an Activity, trace, span and parent ids.
 */
using System.Diagnostics;
using Serilog.Core;
using Serilog.Events;

namespace Jalnovik.TestTools;

internal sealed class TestLoggerEnricher : ILogEventEnricher
{
  private static readonly string MachineName = Environment.MachineName;

  public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
  {
    ArgumentNullException.ThrowIfNull(logEvent);
    ArgumentNullException.ThrowIfNull(propertyFactory);

    // AddPropertyIfAbsent leaves any value already set on the event untouched.
    logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("MachineName", MachineName));
    logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Environment.CurrentManagedThreadId));

    var scopeState = TestLogScopeContext.Current;
    if (scopeState is not null)
    {
      // The stopwatch starts when the scope state is created, so this is the time since then.
      logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ElapsedMs", scopeState.Stopwatch.ElapsedMilliseconds));
    }

    var currentActivity = Activity.Current;
    if (currentActivity is not null)
    {
      logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("TraceId", currentActivity.TraceId.ToString()));
      logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("SpanId", currentActivity.SpanId.ToString()));
      // A root span gets an empty string, so the property is still present.
      logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(
          "ParentId",
          currentActivity.ParentSpanId != default
              ? currentActivity.ParentSpanId.ToString()
              : string.Empty));
    }
  }
}
