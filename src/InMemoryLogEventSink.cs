/*
 * Serilog sink that keeps every emitted event in memory for later inspection, guarded by one lock.
 */
using System.Diagnostics;
using Serilog.Core;
using Serilog.Events;

namespace Jalnovik.TestTools;

[DebuggerStepThrough]
internal class InMemoryLogEventSink : ILogEventSink
{
  private readonly List<LogEvent> logEvents = [];
  private readonly Lock syncRoot = new();

  public void Emit(LogEvent logEvent)
  {
    ArgumentNullException.ThrowIfNull(logEvent, nameof(logEvent));
    using (syncRoot.EnterScope())
    {
      logEvents.Add(logEvent);
    }
  }

  public IReadOnlyList<LogEvent> LogEvents
  {
    get
    {
      using (syncRoot.EnterScope())
      {
        // Returns a copy, so callers can enumerate while other threads keep emitting.
        return [.. logEvents];
      }
    }
  }
}
