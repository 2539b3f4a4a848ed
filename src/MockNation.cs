using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock nation.
/// </summary>
[DebuggerDisplay("Id={NationId}, Name={Name}")]
public class MockNation
{
    /// <summary>
    /// Unique identifier for the nation.
    /// </summary>
    [Key]
    public Guid NationId { get; set; }

    /// <summary>
    /// The nation's name.
    /// </summary>
    public string? Name { get; set; }
}
