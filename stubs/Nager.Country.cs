/*
 * Stand-in for the Nager.Country package, which no registry serves here: only the world region
 * enum that the library picks from.
 */
namespace Nager.Country;

/// <summary>
/// World regions.
/// </summary>
public enum Region
{
    Africa,
    Americas,
    Antarctic,
    Asia,
    Europe,
    Oceania,
}
