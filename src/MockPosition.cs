using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock geographic position.
/// </summary>
[DebuggerDisplay("Latitude={Latitude}, Longitude={Longitude}")]
public class MockPosition
{
    /// <summary>
    /// The latitude in degrees.
    /// </summary>
    public double Latitude { get; set; }

    /// <summary>
    /// The longitude in degrees.
    /// </summary>
    public double Longitude { get; set; }
}
