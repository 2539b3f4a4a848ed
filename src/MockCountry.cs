using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock country.
/// </summary>
[DebuggerDisplay("Name={Name}, Region={Region}, ISOCode={ISOCode}")]
public class MockCountry
{
    /// <summary>
    /// The country's name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// The world region of the country.
    /// </summary>
    public Nager.Country.Region Region { get; set; }

    /// <summary>
    /// The country's ISO 3166 code.
    /// </summary>
    [Key]
    public string? ISOCode { get; set; }
}
