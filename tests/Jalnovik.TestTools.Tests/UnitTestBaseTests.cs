/*
 * Checks that one log call from the base class's logger reaches both the in-memory sink, tagged
 * with the test name, and the current test's output.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Jalnovik.TestTools.Tests;

public class UnitTestBaseTests(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : UnitTestBase(fixture, testOutputHelper)
{
    [Fact]
    public void Logger_WritesToInMemorySinkAndTestOutput()
    {
        Logger.LogInformation("Hello from {Caller}", "the first test");

        // Other events may be in the sink, but exactly one must match; RenderMessage quotes string
        // arguments.
        var logEvent = Assert.Single(
            ServiceProvider.GetRequiredService<InMemoryLogEventSink>().LogEvents,
            e => e.RenderMessage() == "Hello from \"the first test\"");
        Assert.Equal("\"Logger_WritesToInMemorySinkAndTestOutput\"", logEvent.Properties["TestName"].ToString());
        var output = TestContext.Current.TestOutputHelper!.Output;
        Assert.Contains("[Test:Logger_WritesToInMemorySinkAndTestOutput]", output);
        // Test output renders the same argument without quotes.
        Assert.Contains("Hello from the first test", output);
    }
}
