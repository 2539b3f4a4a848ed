/*
 * Opens a per-test logging context: it reads the current xUnit v3 test through reflection, pushes
 * the test class, name and run id as LogContext properties, starts a W3C Activity tagged with the
 * same values, and swaps a fresh state into TestLogScopeContext.Current. Dispose undoes this in
 * reverse and restores the previous state, so nested scopes must be disposed innermost first.
 */
using System.Diagnostics;
using System.Reflection;
using Serilog.Context;

namespace Jalnovik.TestTools;

public sealed class TestLogScope : IDisposable
{
    private readonly Activity activity;
    private readonly IDisposable testClassPropertyScope;
    private readonly IDisposable testNamePropertyScope;
    private readonly IDisposable testRunIdPropertyScope;
    private readonly TestLogScopeState state;
    /// <summary>
    /// Held so Dispose can restore the outer scope's state; null when no scope was active.
    /// </summary>
    private readonly TestLogScopeState? previousState;
    private bool disposed;

    private TestLogScope(TestLogMetadata metadata)
    {
        state = new();
        previousState = TestLogScopeContext.Current;
        TestLogScopeContext.Current = state;
        testClassPropertyScope = LogContext.PushProperty(nameof(metadata.TestClass), metadata.TestClass);
        testNamePropertyScope = LogContext.PushProperty(nameof(metadata.TestName), metadata.TestName);
        testRunIdPropertyScope = LogContext.PushProperty(nameof(metadata.TestRunId), metadata.TestRunId);
        activity = StartActivity(metadata);
    }

    internal static TestLogScope Begin(Type testClassType) => new(ResolveMetadata(testClassType));

    /// <inheritdoc />
    public void Dispose()
    {
        // A second Dispose is a no-op, so the stopwatch and property scopes are never unwound
        // twice.
        if (disposed)
        {
            return;
        }

        disposed = true;
        state.Stopwatch.Stop();

        // Disposing the activity stops it; the LogContext properties are then popped newest first,
        // mirroring the order they were pushed.
        activity.Dispose();
        testRunIdPropertyScope.Dispose();
        testNamePropertyScope.Dispose();
        testClassPropertyScope.Dispose();
        TestLogScopeContext.Current = previousState;
    }

    private static TestLogMetadata ResolveMetadata(Type testClassType)
    {
        ArgumentNullException.ThrowIfNull(testClassType);

        // Every lookup goes through reflection by name, so when xunit.v3.core is not loaded or a
        // property is missing each step yields null and the fallbacks below apply.
        var testContext = GetCurrentXunitTestContext();
        var testCase = GetPropertyValue(testContext, "TestCase");
        var test = GetPropertyValue(testContext, "Test");
        var testMethod = GetPropertyValue(testContext, "TestMethod");
        var methodInfo = GetPropertyValue(testMethod, "Method");

        // Each chain takes the first non-null string and ends in a fixed fallback; a property that
        // exists but is not a string counts as missing.
        var testClass = GetStringProperty(testCase, "TestClassSimpleName") ?? GetStringProperty(testCase, "TestClassName") ?? testClassType.Name;
        var testName = GetStringProperty(testCase, "TestMethodName") ?? GetStringProperty(methodInfo, "Name") ?? nameof(TestLogScope);
        // Without a UniqueID, a new version-7 Guid in N format, 32 hex digits with no hyphens,
        // serves as the run id.
        var testRunId = GetStringProperty(test, "UniqueID") ?? GetStringProperty(testCase, "UniqueID") ?? Guid.CreateVersion7().ToString("N");

        return new TestLogMetadata(testClass, testName, testRunId);
    }

    private static Activity StartActivity(TestLogMetadata metadata)
    {
        var activity = new Activity($"{metadata.TestClass}.{metadata.TestName}");
        // Starting the activity makes it Activity.Current for the rest of this async flow, with a
        // W3C trace id.
        activity.SetIdFormat(ActivityIdFormat.W3C);
        activity.Start();
        activity.AddTag("test.class", metadata.TestClass);
        activity.AddTag("test.name", metadata.TestName);
        activity.AddTag("test.run_id", metadata.TestRunId);
        return activity;
    }

    private static object? GetCurrentXunitTestContext()
    {
        var testContextType = Type.GetType("Xunit.TestContext, xunit.v3.core", throwOnError: false);
        var currentProperty = testContextType?.GetProperty("Current", BindingFlags.Public | BindingFlags.Static);
        return currentProperty?.GetValue(null);
    }

    private static object? GetPropertyValue(object? instance, string propertyName)
    {
        if (instance is null || string.IsNullOrWhiteSpace(propertyName))
        {
            return null;
        }

        var property = instance.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
        return property?.GetValue(instance);
    }

    private static string? GetStringProperty(object? instance, string propertyName) => GetPropertyValue(instance, propertyName) as string;

    private sealed record TestLogMetadata(string TestClass, string TestName, string TestRunId);
}
