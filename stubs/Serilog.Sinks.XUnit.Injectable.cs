/*
 * Stand-in for the Serilog.Sinks.XUnit.Injectable package, which no registry serves here. The
 * sink renders each event with its output template and writes it to the xUnit output helper
 * injected into it; with nothing injected it drops the event.
 */
using Serilog;
using Serilog.Configuration;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Sinks.XUnit.Injectable.Abstract;

namespace Serilog.Sinks.XUnit.Injectable
{
    /// <summary>
    /// A Serilog sink that writes to an injected xUnit output helper.
    /// </summary>
    public sealed class InjectableTestOutputSink(string outputTemplate) : IInjectableTestOutputSink
    {
        private readonly MessageTemplateTextFormatter formatter = new(outputTemplate);
        private volatile Xunit.ITestOutputHelper? testOutputHelper;

        /// <inheritdoc />
        public void Inject(Xunit.ITestOutputHelper testOutputHelper)
        {
            ArgumentNullException.ThrowIfNull(testOutputHelper);

            this.testOutputHelper = testOutputHelper;
        }

        /// <inheritdoc />
        public void Emit(LogEvent logEvent)
        {
            ArgumentNullException.ThrowIfNull(logEvent);

            var output = testOutputHelper;
            if (output is null)
            {
                return;
            }

            using var writer = new StringWriter();
            formatter.Format(logEvent, writer);
            output.WriteLine(writer.ToString());
        }
    }
}

namespace Serilog.Sinks.XUnit.Injectable.Abstract
{
    /// <summary>
    /// A Serilog sink that is given the xUnit output helper to write to.
    /// </summary>
    public interface IInjectableTestOutputSink : Serilog.Core.ILogEventSink
    {
        /// <summary>
        /// Gives the sink the output helper to write to.
        /// </summary>
        void Inject(Xunit.ITestOutputHelper testOutputHelper);
    }
}

namespace Serilog.Sinks.XUnit.Injectable.Extensions
{
    /// <summary>
    /// Logger configuration extensions for the injectable sink.
    /// </summary>
    public static class InjectableTestOutputSinkExtensions
    {
        /// <summary>
        /// Writes log events to the given injectable test output sink.
        /// </summary>
        public static LoggerConfiguration InjectableTestOutput(this LoggerSinkConfiguration sinkConfiguration, IInjectableTestOutputSink sink)
        {
            ArgumentNullException.ThrowIfNull(sinkConfiguration);
            ArgumentNullException.ThrowIfNull(sink);

            return sinkConfiguration.Sink(sink);
        }
    }
}
