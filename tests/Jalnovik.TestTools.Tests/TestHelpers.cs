/*
 * Builds a service provider wired with the shared test logging, optionally from in-memory
 * settings, and reads the captured Serilog events back from the in-memory sink it registers. A
 * small output helper keeps everything written to it, so tests can check what reached test output.
 */
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog.Events;
using static Jalnovik.TestTools.TestLoggerSetup;

namespace Jalnovik.TestTools.Tests;

/// <summary>
/// Builds a service provider with the library's shared test logging, as UnitTestFixture does.
/// </summary>
internal static class TestLogging
{
    public static ServiceProvider Build(
        TemplateProfile profile = TemplateProfile.Unit,
        Dictionary<string, string?>? settings = null,
        bool configureGlobalStaticLogger = false)
    {
        // A configuration is only built when settings are given; otherwise null is passed on as
        // is.
        var configuration = settings is null ? null : new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        return new ServiceCollection()
            .AddSharedTestLogging(profile, configuration, configureGlobalStaticLogger)
            .BuildServiceProvider();
    }

    /// <summary>
    /// GetRequiredService throws if no InMemoryLogEventSink was registered.
    /// </summary>
    public static IReadOnlyList<LogEvent> Events(this IServiceProvider services) =>
        services.GetRequiredService<InMemoryLogEventSink>().LogEvents;

    /// <summary>
    /// A missing name throws KeyNotFoundException, and a non-scalar property throws
    /// InvalidCastException; a null scalar gives an empty string.
    /// </summary>
    public static string Scalar(this LogEvent logEvent, string name) =>
        ((ScalarValue)logEvent.Properties[name]).Value?.ToString() ?? string.Empty;
}

/// <summary>
/// An output helper that keeps what is written to it.
/// </summary>
internal sealed class RecordingTestOutputHelper : ITestOutputHelper
{
    private readonly StringBuilder output = new();

    /// <summary>
    /// Reads and appends lock the same builder, so concurrent writes never interleave mid-message.
    /// </summary>
    public string Output { get { lock (output) { return output.ToString(); } } }

    public void Write(string message) { lock (output) { output.Append(message); } }

    /// <summary>
    /// string.Format throws FormatException when the format refers to more arguments than are
    /// given.
    /// </summary>
    public void Write(string format, params object[] args) => Write(string.Format(format, args));

    public void WriteLine(string message) => Write(message + Environment.NewLine);

    public void WriteLine(string format, params object[] args) => WriteLine(string.Format(format, args));
}
