/*
 * Defines an xunit collection whose test classes share one UnitTestFixture and, being one
 * collection, run sequentially by default.
 */
namespace Jalnovik.TestTools;

[CollectionDefinition("SharedStateUnitTestCollection")]
public class SharedStateUnitTestCollection : ICollectionFixture<UnitTestFixture>
{ }

[Collection(typeof(SharedStateUnitTestCollection))]
public abstract class SharedStateUnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : FixtureUnitTestBase(fixture, testOutputHelper)
{ }
