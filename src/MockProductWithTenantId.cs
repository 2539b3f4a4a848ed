using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock product owned by a tenant.
/// </summary>
[DebuggerDisplay("Id={ProductId}, Name={Name}, TenantId={TenantId}")]
public class MockProductWithTenantId
{
    /// <summary>
    /// Unique identifier for the product.
    /// </summary>
    [Key]
    public Guid ProductId { get; set; }

    /// <summary>
    /// The product's name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Identifier of the tenant that owns the product.
    /// </summary>
    public string? TenantId { get; set; }
}
