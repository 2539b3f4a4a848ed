/*
 * Checks that test classes built on the shared-state bases receive one UnitTestFixture shared by
 * the collection, and a logger whose output reaches the running test's xUnit output.
 */
using Microsoft.Extensions.Logging;

namespace Jalnovik.TestTools.Tests;

public class FirstSharedStateTests(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : SharedStateUnitTestBase(fixture, testOutputHelper)
{
    [Fact]
    public void Fixture_IsSharedAcrossTheCollection() => SharedFixture.AssertSame(fixture);
}

public class SecondSharedStateTests(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : SharedStateUnitTestBase(fixture, testOutputHelper)
{
    [Fact]
    public void Fixture_IsSharedAcrossTheCollection() => SharedFixture.AssertSame(fixture);
}

public class SharedStateParallelTests(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : SharedStateParallelUnitTestBase(fixture, testOutputHelper)
{
    [Fact]
    public void Logger_ReachesTestOutput()
    {
        Logger.LogInformation("parallel collection");

        // The [Test:<method>] tag shows that the logged line reached this test's output helper.
        Assert.Contains("[Test:Logger_ReachesTestOutput]", TestContext.Current.TestOutputHelper!.Output);
    }
}

internal static class SharedFixture
{
    /// <summary>
    /// Set atomically by whichever test runs first, on any thread; CompareExchange returns null for
    /// that caller, so it compares its fixture with itself.
    /// </summary>
    private static UnitTestFixture? first;

    /// <summary>
    /// The first test of the collection records its fixture; the other must get the same one.
    /// </summary>
    public static void AssertSame(UnitTestFixture fixture) =>
        Assert.Same(Interlocked.CompareExchange(ref first, fixture, null) ?? fixture, fixture);
}
