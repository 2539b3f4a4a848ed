using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock person.
/// </summary>
[DebuggerDisplay("Id={Id}, Name={Name}")]
public class MockPerson
{
    /// <summary>
    /// Unique identifier for the person.
    /// </summary>
    [Key]
    public Guid Id { get; set; }

    /// <summary>
    /// The person's name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// The person's email address.
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// The person's category.
    /// </summary>
    public PersonCategory Category { get; set; }
}
