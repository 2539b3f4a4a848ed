using System.Numerics;
using System.Runtime.Intrinsics;

namespace Jalnovik.TestTools;

/// <summary>
/// Model holding a property for each vector type.
/// </summary>
public class MockVectorTypesModel<T> {

    public Vector<T> VectorProperty { get; set; }

    public Vector64<T> Vector64Property { get; set; }

    public Vector128<T> Vector128Property { get; set; }

    public Vector256<T> Vector256Property { get; set; }

    public Vector512<T> Vector512Property { get; set; }
}
