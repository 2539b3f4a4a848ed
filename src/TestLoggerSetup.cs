/*
 * Builds one Serilog logger that sends every event to four sinks: an in-memory sink, a console
 * mirror, the output helper bound to the current async flow, and an injectable xUnit output sink.
 * AddSharedTestLogging picks the template from the profile, creates the sinks, builds the logger
 * through CreateLogger, then registers the in-memory and injectable sinks and the logger with
 * dependency injection. The logger starts at Information, and the Logging:LogLevel section can
 * replace that default and add per-source overrides, with level names mapped through
 * TryMapLogLevel.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Core;
using Serilog.Sinks.XUnit.Injectable.Abstract;
using Serilog.Sinks.XUnit.Injectable.Extensions;

namespace Jalnovik.TestTools;

/// <summary>
/// Configures shared test logging for unit and integration test base fixtures.
/// </summary>
public static class TestLoggerSetup
{
    /// <summary>
    /// Registers a shared in-memory Serilog logger and logging infrastructure for test execution.
    /// </summary>
    /// <param name="services">The service collection to capture log configuration into.</param>
    /// <param name="templateProfile">The formatter template profile used for test output.</param>
    /// <param name="configuration">An optional configuration source whose <c>Logging:LogLevel</c> section overrides minimum severity settings.</param>
    /// <param name="configureGlobalStaticLogger">When <see langword="true"/>, also assigns the configured logger to Serilog's global static logger.</param>
    /// <returns>The same service collection instance for chaining.</returns>
    public static IServiceCollection AddSharedTestLogging(
        this IServiceCollection services,
        TemplateProfile templateProfile,
        IConfiguration? configuration = null,
        bool configureGlobalStaticLogger = false)
    {
        ArgumentNullException.ThrowIfNull(services);

        // The same template string drives all three text sinks, so every output for one profile
        // shares one layout.
        var outputTemplate = ResolveOutputTemplate(templateProfile);
        var boundTestOutputLogEventSink = new BoundTestOutputLogEventSink(outputTemplate);
        var injectableTestOutputSink = new Serilog.Sinks.XUnit.Injectable.InjectableTestOutputSink(outputTemplate);
        var consoleMirrorLogEventSink = new ConsoleMirrorLogEventSink(outputTemplate);
        var inMemoryLogEventSink = new InMemoryLogEventSink();
        var logger = CreateLogger(boundTestOutputLogEventSink, injectableTestOutputSink, inMemoryLogEventSink, consoleMirrorLogEventSink, configuration);

        // Registering the exact instances the logger writes to lets tests resolve the sinks that
        // actually receive this logger's events.
        services.AddSingleton(inMemoryLogEventSink);
        services.AddSingleton<IInjectableTestOutputSink>(injectableTestOutputSink);
        // With dispose set to true, the logging provider owns the logger and disposes it, along
        // with any disposable sinks, when the service provider is disposed.
        services.AddLogging(builder => builder.AddSerilog(logger, dispose: true));

        if (configureGlobalStaticLogger)
        {
            // The static logger then points at the same instance, so code logging through
            // Serilog.Log reaches the same sinks.
            Serilog.Log.Logger = logger;
        }

        return services;
    }

    /// <summary>
    /// Begins a per-test logging scope with associated correlation metadata.
    /// </summary>
    /// <param name="testClassType">The test class type.</param>
    /// <returns>A disposable scope.</returns>
    public static TestLogScope BeginTestScope(Type testClassType)
    {
        ArgumentNullException.ThrowIfNull(testClassType);

        return TestLogScope.Begin(testClassType);
    }

    private static Logger CreateLogger(
        BoundTestOutputLogEventSink boundTestOutputLogEventSink,
        IInjectableTestOutputSink injectableTestOutputSink,
        InMemoryLogEventSink inMemoryLogEventSink,
        ConsoleMirrorLogEventSink consoleMirrorLogEventSink,
        IConfiguration? configuration)
    {
        ArgumentNullException.ThrowIfNull(boundTestOutputLogEventSink);
        ArgumentNullException.ThrowIfNull(injectableTestOutputSink);
        ArgumentNullException.ThrowIfNull(inMemoryLogEventSink);
        ArgumentNullException.ThrowIfNull(consoleMirrorLogEventSink);

        var loggerConfiguration = new LoggerConfiguration()
            .WriteTo.Sink(inMemoryLogEventSink)
            .WriteTo.Sink(consoleMirrorLogEventSink)
            .WriteTo.Sink(boundTestOutputLogEventSink)
            .WriteTo.InjectableTestOutput(injectableTestOutputSink);

        // Information is the baseline; a Default entry applied next replaces it, and without
        // configuration it stays.
        loggerConfiguration.MinimumLevel.Information();

        ApplyLoggingOverrides(loggerConfiguration, configuration);

        // FromLogContext adds properties pushed through LogContext, such as the TestClass,
        // TestName and TestRunId that TestLogScope pushes, which the Unit template's {TestName}
        // token reads.
        loggerConfiguration
            .Enrich.FromLogContext()
            .Enrich.With(new TestLoggerEnricher());

        return loggerConfiguration.CreateLogger();
    }

    private static string ResolveOutputTemplate(TemplateProfile templateProfile)
    {
        // Unit shows the test name from the log context; Integration and Aspire use identical
        // templates that show the source context instead. {Properties:j} renders any remaining
        // properties as JSON, and an undefined enum value throws.
        return templateProfile switch
        {
            TemplateProfile.Unit => SerilogLogTemplates.UnitTestLogTemplate,
            TemplateProfile.Integration => SerilogLogTemplates.IntegrationTestLogTemplate,
            TemplateProfile.Aspire => SerilogLogTemplates.IntegrationTestLogTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(templateProfile), templateProfile, null)
        };
    }

    private static void ApplyLoggingOverrides(LoggerConfiguration loggerConfiguration, IConfiguration? configuration)
    {
        ArgumentNullException.ThrowIfNull(loggerConfiguration);

        if (configuration is null)
        {
            return;
        }

        // GetChildren returns only direct children, so a key such as Microsoft.AspNetCore is one
        // entry whose dotted name Serilog matches as a source-context prefix.
        var logLevelSection = configuration.GetSection("Logging:LogLevel");
        foreach (var entry in logLevelSection.GetChildren())
        {
            // Blank keys or values are skipped, including entries that hold child sections rather
            // than a value.
            if (string.IsNullOrWhiteSpace(entry.Key) || string.IsNullOrWhiteSpace(entry.Value))
            {
                continue;
            }

            if (!TryMapLogLevel(entry.Value, out var restrictedToMinimumLevel))
            {
                continue;
            }

            // Example: Default set to Warning and Microsoft set to Error gives a global minimum of
            // Warning and an Error floor for sources whose context starts with Microsoft. Default
            // matches case-insensitively.
            if (string.Equals(entry.Key, "Default", StringComparison.OrdinalIgnoreCase))
            {
                loggerConfiguration.MinimumLevel.Is(restrictedToMinimumLevel);
                continue;
            }

            loggerConfiguration.MinimumLevel.Override(entry.Key, restrictedToMinimumLevel);
        }
    }

    /// <summary>
    /// The switch compares exact, case-sensitive names after trimming, so " Warning " maps but
    /// "warning" is ignored, as are numeric values.
    /// </summary>
    private static bool TryMapLogLevel(string logLevel, out Serilog.Events.LogEventLevel restrictedToMinimumLevel)
    {
        switch (logLevel.Trim())
        {
            // Serilog's Debug is used for Trace as well, so no configuration can lower the minimum
            // to Verbose.
            case "Trace":
            case "Debug":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Debug;
                return true;
            case "Information":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Information;
                return true;
            case "Warning":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Warning;
                return true;
            case "Error":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Error;
                return true;
            case "Critical":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Fatal;
                return true;
            // None returns false, so the entry is ignored and the previous level stays in force
            // rather than silencing the source.
            case "None":
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Fatal;
                return false;
            default:
                restrictedToMinimumLevel = Serilog.Events.LogEventLevel.Verbose;
                return false;
        }
    }

    /// <summary>
    /// Defines formatter templates used for test logging.
    /// </summary>
    public enum TemplateProfile
    {
        /// <summary>
        /// Unit-test oriented template.
        /// </summary>
        Unit,
        /// <summary>
        /// Integration-test oriented template.
        /// </summary>
        Integration,
        /// <summary>
        /// Aspire-aligned correlation oriented template.
        /// </summary>
        Aspire
    }
}
