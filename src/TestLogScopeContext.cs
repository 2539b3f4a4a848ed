/*
 * Keeps per-test timing state in an AsyncLocal, so it flows into awaited and child calls but not
 * back to callers.
 */
namespace Jalnovik.TestTools;

internal static class TestLogScopeContext
{
  private static readonly AsyncLocal<TestLogScopeState?> CurrentState = new();

  public static TestLogScopeState? Current
  {
    get => CurrentState.Value;
    set => CurrentState.Value = value;
  }
}

internal sealed class TestLogScopeState
{
  public System.Diagnostics.Stopwatch Stopwatch { get; } = System.Diagnostics.Stopwatch.StartNew();
}
