/*
 * Plain data model with one settable auto-property per type, covering primitives, their nullable
 * forms, strings, collections, tuples, an enum and the custom class, record and struct types. It
 * is the element type of the arrays that AutoFakeCommonTypesModelDataAttribute fills through
 * BogusFakerUtils. It has no behaviour of its own.
 */
namespace Jalnovik.TestTools;

/// <summary>
/// All basic types supported by XUnit 
/// </summary>
public class MockCommonTypesModel {
    //MS-Type/DotNet-Type/Alias C#-Type
    //BOOLEAN/Boolean/bool
    public bool BoolProperty { get; set; }

    //TINYINT/Byte/byte
    public byte ByteProperty { get; set; }

    //TINYINT/SByte/sbyte
    public sbyte SByteProperty { get; set; }

    //INT/Int32/int
    public int IntProperty { get; set; }

    //INT/UInt32/uint
    public uint UIntProperty { get; set; }

    //REAL/Single/float
    public float FloatProperty { get; set; }

    //FLOAT/Double/double
    public double DoubleProperty { get; set; }

    //DECIMAL/Decimal/decimal
    public decimal DecimalProperty { get; set; }

    //SMALLINT/Int16/short
    public short ShortProperty { get; set; }

    //SMALLINT/UInt16/ushort
    public ushort UShortProperty { get; set; }

    //BIGINT/Int64/long
    public long LongProperty { get; set; }

    //BIGINT/UInt64/ulong
    public ulong ULongProperty { get; set; }

    //NCHAR/Char/char
    public char CharProperty { get; set; }

    //UNIQUEIDENTIFIER/Guid/n/a
    public Guid GuidProperty { get; set; }

    //DATETIME/DateTime/n/a
    public DateTime DateTimeProperty { get; set; }

    //BIGINT/TimeSpan/n/a
    public TimeSpan TimeSpanProperty { get; set; }

    //DATE/DateOnly/n/a
    public DateOnly DateOnlyProperty { get; set; }

    //TIME/TimeOnly/n/a
    public TimeOnly TimeOnlyProperty { get; set; }

    /// <summary>
    /// Half has no mapping line like those above; it is a 16-bit floating type, narrower than float
    /// and double.
    /// </summary>
    public Half HalfProperty { get; set; }

    /// <summary>
    /// Int128 and UInt128 hold 128-bit integers, twice the width of BIGINT's 64-bit long and ulong.
    /// </summary>
    public Int128 Int128Property { get; set; }

    public UInt128 UInt128Property { get; set; }

    /// <summary>
    /// The nullable forms start as null, while their plain counterparts above start at zero or
    /// false.
    /// </summary>
    public int? NullableIntProperty { get; set; }

    public double? NullableDoubleProperty { get; set; }

    public decimal? NullableDecimalProperty { get; set; }

    public bool? NullableBoolProperty { get; set; }

    /// <summary>
    /// StringProperty is the only reference-typed property with an initializer, so it starts as an
    /// empty string while the reference-typed properties below start as null until assigned.
    /// </summary>
    public string StringProperty { get; set; } = string.Empty;

    public IList<string> StringListProperty { get; set; }

    public IDictionary<string, int> DictionaryStringIntProperty { get; set; }

    public Tuple<string, int> TupleStringIntProperty { get; set; }

    public DayOfWeek DayOfWeekEnumProperty { get; set; }

    /// <summary>
    /// A new MockCustomTypeClass already holds an empty NestedData list, while the record version
    /// exposes NestedData without a setter.
    /// </summary>
    public MockCustomTypeClass JsonColumnProperty { get; set; }

    public List<MockCustomTypeClass> JsonColumnProperties { get; set; }

    public MockCustomTypeRecord JsonColumnRecordProperty { get; set; }

    public List<MockCustomTypeRecord> JsonColumnRecordProperties { get; set; }

    /// <summary>
    /// Being a struct, this property is never null; a fresh model holds one with Id 0 and Name
    /// null.
    /// </summary>
    public MockCustomTypeStruct JsonColumnStructProperty { get; set; }

    public List<MockCustomTypeStruct> JsonColumnStructProperties { get; set; }

    public Uri UriProperty { get; set; }

    public System.Globalization.CultureInfo CultureInfoProperty { get; set; }

    public DateTimeOffset DateTimeOffsetProperty { get; set; }

    /// <summary>
    /// Both dynamic and object accept any value; dynamic defers member checks to run time.
    /// </summary>
    public dynamic DynamicProperty { get; set; }

    public object ObjectProperty { get; set; }

    public Type TypeProperty { get; set; }

    public string[] StringArrayProperty { get; set; }

    /// <summary>
    /// A default KeyValuePair has a null key and value 0.
    /// </summary>
    public KeyValuePair<string, int> KeyValuePairStringIntProperty { get; set; }

    /// <summary>
    /// Unlike the reference-typed Tuple above, this value tuple is never null and defaults to
    /// (null, 0).
    /// </summary>
    public (string, int) ValueTupleStringIntProperty { get; set; }

    public System.Collections.ArrayList ArrayListProperty { get; set; }

    public HashSet<string> HashSetStringProperty { get; set; }

    public System.Collections.Generic.LinkedList<string> LinkedListStringProperty { get; set; }

    public System.Collections.Generic.Queue<string> QueueStringProperty { get; set; }

    public System.Collections.Generic.Stack<string> StackStringProperty { get; set; }
}
