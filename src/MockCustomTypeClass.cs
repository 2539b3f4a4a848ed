using System.Diagnostics;

namespace Jalnovik.TestTools;


/// <summary>
/// <para lang="da">
/// Vi tester den oprindelige type, skal der være tilføjet en ekstra "navigation property" via bogus
/// For eksempel: Et department type med nestedData af typen midlertidige medarbejer.
/// </para>
/// </summary>
[DebuggerDisplay("Id={Id}, Name={Name}")]
public class MockCustomTypeClass {
    public int Id { get; set; }

    public string? Name { get; set; }

    public IList<MockCustomSubTypeClass> NestedData { get; set; } = new List<MockCustomSubTypeClass>();
}

[DebuggerDisplay("Id={SubId}, SubTypeName={SubName}")]
public class MockCustomSubTypeClass {
    public int SubId { get; set; }

    public string? SubName { get; set; }
}



[DebuggerDisplay("Id={Id}, Name={Name}")]
public record MockCustomTypeRecord {
    
    public int Id { get; set; }
    public string? Name { get; set; }
    public IList<MockCustomSubTypeClass> NestedData { get; } = new List<MockCustomSubTypeClass>();
}

[DebuggerDisplay("Id={SubId}, SubTypeName={SubName}")]
public record MockCustomSubTypeRecord {
    public int SubId { get; set; }
    public string? SubName { get; set; }
}

public struct MockCustomTypeStruct {
    public int Id { get; set; }
    public string? Name { get; set; }
}
