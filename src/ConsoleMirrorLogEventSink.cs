/*
 * Serilog sink that writes each event, rendered with a required output template, straight to the
 * console.
 */
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Jalnovik.TestTools;

internal sealed class ConsoleMirrorLogEventSink : ILogEventSink
{
  /// <summary>
  /// Shared by every instance; locking it in Emit keeps each event's formatting and flush together
  /// across concurrent callers.
  /// </summary>
  private static readonly TextWriter ConsoleWriter = TextWriter.Synchronized(Console.Out);
  private readonly MessageTemplateTextFormatter formatter;

  public ConsoleMirrorLogEventSink(string outputTemplate)
  {
    if (string.IsNullOrWhiteSpace(outputTemplate))
    {
      throw new ArgumentException("An output template must be provided.", nameof(outputTemplate));
    }

    formatter = new MessageTemplateTextFormatter(outputTemplate);
  }

  public void Emit(LogEvent logEvent)
  {
    ArgumentNullException.ThrowIfNull(logEvent, nameof(logEvent));

    lock (ConsoleWriter)
    {
      formatter.Format(logEvent, ConsoleWriter);
      ConsoleWriter.Flush();
    }
  }
}
