/*
 * Weather summary labels numbered 0 to 6, with Unknown as the zero default.
 */
namespace Jalnovik.TestTools;

public enum MockWeatherForecastSummary
{
	Unknown   = 0,
	Freezing  = 1,
	Bracing   = 2,
	Balmy     = 3,
	Chilly    = 4,
	Warm      = 5,
	Hot       = 6,
}
