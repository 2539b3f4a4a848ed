using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock weather forecast.
/// </summary>
[DebuggerDisplay("Id={WeatherForecastId}, Date={Date}, TemperatureC={TemperatureC}")]
public class MockWeatherForecast
{
    /// <summary>
    /// Unique identifier for the forecast.
    /// </summary>
    [Key]
    public Guid WeatherForecastId { get; set; }

    /// <summary>
    /// The date of the forecast.
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// The temperature in degrees Celsius.
    /// </summary>
    public int TemperatureC { get; set; }

    /// <summary>
    /// A summary of the forecast.
    /// </summary>
    public string? Summary { get; set; }
}
