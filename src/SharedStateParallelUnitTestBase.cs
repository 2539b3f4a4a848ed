/*
 * Defines an xunit collection whose test classes share one UnitTestFixture instance, marked by the
 * Meziantou attribute for parallel execution within the collection.
 */
using Meziantou.Xunit.v3;

namespace Jalnovik.TestTools;

[CollectionDefinition("SharedStateParallelUnitTestBase")]
[EnableParallelization]
public class SharedStateParallelUnitTestCollection : ICollectionFixture<UnitTestFixture>
{ }

[Collection(typeof(SharedStateParallelUnitTestCollection))]
public abstract class SharedStateParallelUnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : FixtureUnitTestBase(fixture, testOutputHelper)
{ }
