using Meziantou.Xunit.v3;

namespace Jalnovik.TestTools;

[CollectionDefinition("SharedStateParallelUnitTestBase")]
[EnableParallelization]
public class SharedStateParallelUnitTestCollection : ICollectionFixture<UnitTestFixture>
{ }

[Collection("SharedStateParallelUnitTestBase")]
public abstract class SharedStateParallelUnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : UnitTestBase(fixture, testOutputHelper)
{ }
