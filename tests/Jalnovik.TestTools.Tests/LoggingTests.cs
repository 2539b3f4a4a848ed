/*
 * Checks the shared test logging built by TestLogging.Build: which events survive Logging:LogLevel
 * settings, how each template profile renders to xUnit output, and how test scopes and output
 * bindings flow across code. Each test builds its own provider and logs through ILoggerFactory. It
 * then reads the captured Serilog events with Events(), or the text a RecordingTestOutputHelper
 * received. Scopes and bindings are ambient and are disposed in reverse order to restore the outer
 * state. The static Serilog logger is reset after use because it is process-wide.
 */
using System.Diagnostics;
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog.Events;
using Serilog.Sinks.XUnit.Injectable.Abstract;
using static Jalnovik.TestTools.TestLoggerSetup;

namespace Jalnovik.TestTools.Tests;

public class SharedLoggingTests
{
    /// <summary>
    /// Per these rows: without settings, Information is kept and Debug dropped. A lowercase
    /// "default" key still sets the default level. A source key filters categories beneath it, so
    /// the child is dropped and the unrelated source kept. None, lowercase warning and 3 all leave
    /// Information kept. Trace keeps Debug but drops Trace. A padded Critical drops Error.
    /// </summary>
    [Theory]
    [InlineData(null, null, "App", LogLevel.Information, true)]
    [InlineData(null, null, "App", LogLevel.Debug, false)]
    [InlineData("default", "Warning", "App", LogLevel.Information, false)]
    [InlineData("default", "Warning", "App", LogLevel.Warning, true)]
    [InlineData("Noisy.Source", "Error", "Noisy.Source.Child", LogLevel.Warning, false)]
    [InlineData("Noisy.Source", "Error", "Quiet.Source", LogLevel.Warning, true)]
    [InlineData("Default", "None", "App", LogLevel.Information, true)]
    [InlineData("Default", "warning", "App", LogLevel.Information, true)]
    [InlineData("Default", "3", "App", LogLevel.Information, true)]
    [InlineData("Default", "Trace", "App", LogLevel.Debug, true)]
    [InlineData("Default", "Trace", "App", LogLevel.Trace, false)]
    [InlineData("Default", " Critical ", "App", LogLevel.Error, false)]
    public void AddSharedTestLogging_AppliesLogLevelSettings(string? key, string? value, string category, LogLevel level, bool kept)
    {
        // A null key means no configuration at all, so the first two rows show the built-in
        // defaults.
        var settings = key is null ? null : new Dictionary<string, string?> { [$"Logging:LogLevel:{key}"] = value };
        using var services = TestLogging.Build(settings: settings);

        services.GetRequiredService<ILoggerFactory>().CreateLogger(category).Log(level, "probe");

        // Only events with the probe template are counted, so other captured events do not change
        // the result.
        Assert.Equal(kept, services.Events().Any(e => e.MessageTemplate.Text == "probe"));
    }

    /// <summary>
    /// Unit renders a [Test:&lt;method&gt;] tag and the other profiles render the category in
    /// parentheses; the last assertion checks that neither profile shows the other's marker.
    /// </summary>
    [Theory]
    [InlineData(TemplateProfile.Unit, "[Test:AddSharedTestLogging_RendersTemplateOfProfile]")]
    [InlineData(TemplateProfile.Integration, "(Profile.Source)")]
    [InlineData(TemplateProfile.Aspire, "(Profile.Source)")]
    public void AddSharedTestLogging_RendersTemplateOfProfile(TemplateProfile profile, string expected)
    {
        using var services = TestLogging.Build(profile);
        var output = new RecordingTestOutputHelper();
        var injected = new RecordingTestOutputHelper();
        // A second helper injected into the sink must receive exactly the same text as the helper
        // bound by the scope.
        services.GetRequiredService<IInjectableTestOutputSink>().Inject(injected);

        // Both scopes are open when the message is logged and closed before the assertions read
        // the output.
        using (TestOutputBinding.BeginScope(output))
        using (TestLoggerSetup.BeginTestScope(GetType()))
        {
            services.GetRequiredService<ILoggerFactory>().CreateLogger("Profile.Source").LogInformation("rendered");
        }

        Assert.Contains(expected, output.Output);
        Assert.Equal(output.Output, injected.Output);
        Assert.Contains("rendered", output.Output);
        Assert.DoesNotContain(profile == TemplateProfile.Unit ? "(Profile.Source)" : "[Test:", output.Output);
    }

    [Fact]
    public void AddSharedTestLogging_UndefinedProfileThrows()
    {
        // Casting 42 gives a value outside the enum, which the registration rejects.
        Assert.Throws<ArgumentOutOfRangeException>(() => new ServiceCollection().AddSharedTestLogging((TemplateProfile)42));
    }

    [Fact]
    public void AddSharedTestLogging_CanConfigureGlobalStaticLogger()
    {
        using var services = TestLogging.Build(configureGlobalStaticLogger: true);
        try
        {
            // Written through the static Serilog logger, not ILogger, yet it must reach the
            // provider's captured events.
            Serilog.Log.Information("through the static logger");
            Assert.Contains(services.Events(), e => e.MessageTemplate.Text == "through the static logger");
        }
        finally
        {
            // Logger.None resets the process-wide static logger, so later tests cannot write into
            // this disposed provider.
            Serilog.Log.Logger = Serilog.Core.Logger.None;
        }
    }
}

public class TestScopeTests
{
    [Fact]
    public void BeginTestScope_EnrichesEventsAndRestoresOuterScope()
    {
        using var services = TestLogging.Build();
        var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger("Scope");

        // Each BeginTestScope starts a new Activity; disposing the inner one must restore the
        // outer one as Activity.Current.
        var outer = TestLoggerSetup.BeginTestScope(GetType());
        var outerActivity = Activity.Current!;
        logger.LogInformation("outer");
        var inner = TestLoggerSetup.BeginTestScope(GetType());
        Assert.NotSame(outerActivity, Activity.Current);
        inner.Dispose();
        Assert.Same(outerActivity, Activity.Current);
        logger.LogInformation("after inner");
        outer.Dispose();
        // A second Dispose of the inner scope, after the outer one, must not revive any scope: the
        // last event has no TestName or ElapsedMs.
        inner.Dispose();
        logger.LogInformation("after both");

        var events = services.Events();
        var first = events.Single(e => e.MessageTemplate.Text == "outer");
        // Scalar reads a property's value as text. The outer event carries the class, the method,
        // the run id from TestContext, the outer Activity's trace and span ids, and the machine
        // name.
        Assert.Equal(nameof(TestScopeTests), first.Scalar("TestClass"));
        Assert.Equal(nameof(BeginTestScope_EnrichesEventsAndRestoresOuterScope), first.Scalar("TestName"));
        Assert.Equal(TestContext.Current.Test!.UniqueID, first.Scalar("TestRunId"));
        Assert.Equal(outerActivity.TraceId.ToString(), first.Scalar("TraceId"));
        Assert.Equal(outerActivity.SpanId.ToString(), first.Scalar("SpanId"));
        Assert.Equal(Environment.MachineName, first.Scalar("MachineName"));
        Assert.True(first.Properties.ContainsKey("ElapsedMs"));
        Assert.True(first.Properties.ContainsKey("ThreadId"));
        // This event is logged after the inner scope closed, so it carries the outer trace id
        // again.
        Assert.Equal(outerActivity.TraceId.ToString(), events.Single(e => e.MessageTemplate.Text == "after inner").Scalar("TraceId"));
        var last = events.Single(e => e.MessageTemplate.Text == "after both");
        Assert.False(last.Properties.ContainsKey("TestName"));
        Assert.False(last.Properties.ContainsKey("ElapsedMs"));
    }

    [Fact]
    public async Task TestOutputBinding_FollowsAsyncFlowAndRestoresPreviousOutput()
    {
        using var services = TestLogging.Build();
        var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger("Binding");
        var first = new RecordingTestOutputHelper();
        var second = new RecordingTestOutputHelper();

        // Not a using declaration, because the binding is disposed partway through to test the
        // unbound case.
        var firstScope = TestOutputBinding.BeginScope(first);
        // Task.Run inherits the binding through async flow, so output from the task still reaches
        // the first helper.
        await Task.Run(() => logger.LogInformation("from a task"), TestContext.Current.CancellationToken);
        using (TestOutputBinding.BeginScope(second))
        {
            logger.LogInformation("to the second");
        }
        logger.LogInformation("back to the first");
        firstScope.Dispose();
        // With no binding, this line reaches neither helper but is still captured as an event.
        logger.LogInformation("unbound");

        Assert.Contains("from a task", first.Output);
        Assert.Contains("back to the first", first.Output);
        Assert.DoesNotContain("to the second", first.Output);
        Assert.Contains("to the second", second.Output);
        Assert.DoesNotContain("unbound", first.Output + second.Output);
        Assert.Contains(services.Events(), e => e.MessageTemplate.Text == "unbound");
    }
}

public class TestToolsLoggerExtensionsTests
{
    [Fact]
    public void LogTestMessages_CarryEventIdsAndLiteralText()
    {
        // The default level is Trace, yet only two events are captured, so the LogTestTrace call
        // is dropped.
        using var services = TestLogging.Build(settings: new() { ["Logging:LogLevel:Default"] = "Trace" });
        var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger("Helpers");
        var testId = Guid.NewGuid();

        using (logger.BeginTestLogScope("ScopedTest", testId))
        {
            // The braces stay literal text in the message property instead of becoming a template
            // hole.
            logger.LogTestInfo("info {not a hole}");
        }
        logger.LogTestDebug("debug");
        logger.LogTestTrace("trace");

        var events = services.Events();
        Assert.Equal(2, events.Count);
        Assert.Equal("info {not a hole}", events[0].Scalar("message"));
        Assert.Equal(LogEventLevel.Information, events[0].Level);
        // EventId is a structured value; its Id field is 39000 for the info helper and 29000 for
        // the debug helper.
        Assert.Equal("39000", ((StructureValue)events[0].Properties["EventId"]).Properties.Single(p => p.Name == "Id").Value.ToString());
        Assert.Equal("ScopedTest", events[0].Scalar("TestName"));
        Assert.Equal(testId.ToString(), events[0].Scalar("TestId"));
        Assert.Equal(LogEventLevel.Debug, events[1].Level);
        Assert.Equal("29000", ((StructureValue)events[1].Properties["EventId"]).Properties.Single(p => p.Name == "Id").Value.ToString());
        // The debug call comes after the log scope closed, so its event has no TestName.
        Assert.False(events[1].Properties.ContainsKey("TestName"));
    }
}

public class DebugHttpClientPipelineHandlerTests
{
    [Fact]
    public async Task SendAsync_LogsRequestAndResponseInsideOperationScope()
    {
        using var services = TestLogging.Build();
        using var client = new HttpClient(new DebugHttpClientPipelineHandler(services.GetRequiredService<ILogger<DebugHttpClientPipelineHandler>>())
        {
            InnerHandler = new MockResponseStatusHandler(HttpStatusCode.Accepted),
        });

        // The expected log is a request event and then a response event, both at Information level
        // and both tagged with the handler's type name as OperationName.
        await client.GetAsync(new Uri("http://localhost/orders"), TestContext.Current.CancellationToken);

        var events = services.Events();
        Assert.Equal(2, events.Count);
        Assert.All(events, e => Assert.Equal(LogEventLevel.Information, e.Level));
        Assert.All(events, e => Assert.Equal(nameof(DebugHttpClientPipelineHandler), e.Scalar("OperationName")));
        Assert.Equal(["GET", "http://localhost/orders"], new[] { events[0].Scalar("HttpMethod"), events[0].Scalar("RequestUri") });
        // The status is rendered as its number, 202 for Accepted.
        Assert.Equal("202", events[1].Scalar("StatusCode"));
    }

    [Fact]
    public async Task SendAsync_LogsErrorAndRethrows()
    {
        using var services = TestLogging.Build();
        using var client = new HttpClient(new DebugHttpClientPipelineHandler(services.GetRequiredService<ILogger<DebugHttpClientPipelineHandler>>())
        {
            InnerHandler = new ThrowingHandler(),
        });

        // The same exception instance must be rethrown to the caller and attached to exactly one
        // Error event.
        var thrown = await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync(new Uri("http://localhost/"), TestContext.Current.CancellationToken));

        var error = Assert.Single(services.Events(), e => e.Level == LogEventLevel.Error);
        Assert.Same(thrown, error.Exception);
    }

    /// <summary>
    /// Throws directly from SendAsync instead of returning a faulted task.
    /// </summary>
    private sealed class ThrowingHandler : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            throw new HttpRequestException("unreachable");
    }
}
