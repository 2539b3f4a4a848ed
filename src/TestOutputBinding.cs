/*
 * Binds an xUnit output helper to the current async flow through an AsyncLocal, so code running
 * under a test, including tasks started after binding, finds that test's helper; BeginScope
 * returns a handle that restores the previous binding.
 */
using System.Threading;

namespace Jalnovik.TestTools;

public static class TestOutputBinding
{
    private static readonly AsyncLocal<Xunit.ITestOutputHelper?> CurrentState = new();

    internal static Xunit.ITestOutputHelper? Current => CurrentState.Value;

    public static IDisposable BeginScope(Xunit.ITestOutputHelper testOutputHelper)
    {
        ArgumentNullException.ThrowIfNull(testOutputHelper);

        var previousOutputHelper = CurrentState.Value;
        CurrentState.Value = testOutputHelper;

        return new RestoreScope(previousOutputHelper);
    }

    private sealed class RestoreScope(Xunit.ITestOutputHelper? previousOutputHelper) : IDisposable
    {
        private bool disposed;

        public void Dispose()
        {
            // Repeated disposal is ignored, so the outer binding is restored only once.
            if (disposed)
            {
                return;
            }

            disposed = true;
            CurrentState.Value = previousOutputHelper;
        }
    }
}
