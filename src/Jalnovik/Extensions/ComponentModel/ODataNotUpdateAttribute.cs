namespace Jalnovik.Extensions.ComponentModel;

/// <summary>
/// Marks a property that an OData update does not change.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class ODataNotUpdateAttribute : Attribute
{
}
