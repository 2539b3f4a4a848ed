/*
 * Writes each Serilog event, rendered with the given template, to the xUnit output helper that
 * TestOutputBinding holds for the current async flow.
 */
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Jalnovik.TestTools;

internal sealed class BoundTestOutputLogEventSink : ILogEventSink
{
    private readonly MessageTemplateTextFormatter formatter;

    public BoundTestOutputLogEventSink(string outputTemplate)
    {
        if (string.IsNullOrWhiteSpace(outputTemplate))
        {
            throw new ArgumentException("An output template must be provided.", nameof(outputTemplate));
        }

        formatter = new MessageTemplateTextFormatter(outputTemplate);
    }

    public void Emit(LogEvent logEvent)
    {
        ArgumentNullException.ThrowIfNull(logEvent);

        var currentOutputHelper = TestOutputBinding.Current;

        // Events logged outside any bound scope are dropped by this sink; the other sinks still
        // receive them.
        if (currentOutputHelper is null)
        {
            return;
        }

        using var writer = new StringWriter();
        formatter.Format(logEvent, writer);
        currentOutputHelper.WriteLine(writer.ToString());
    }
}
