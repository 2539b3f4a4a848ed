namespace Jalnovik.TestTools;

[CollectionDefinition("SharedStateUnitTestCollection")]
public class SharedStateUnitTestCollection : ICollectionFixture<UnitTestFixture>
{ }

[Collection("SharedStateUnitTestCollection")]
public abstract class SharedStateUnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : UnitTestBase(fixture, testOutputHelper)
{ }
