namespace Jalnovik.TestTools;

/// <summary>
/// Jealous of other libraries with special features like that?
/// Don't worry, we got covered!
/// </summary>
public class MockEdgeCaseModel {
    public readonly string ReadonlyStringProperty;
    public string PrivateSetStringProperty { get; private set; }
}
