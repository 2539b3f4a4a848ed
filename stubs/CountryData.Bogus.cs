/*
 * Stand-in for the CountryData.Bogus package, which no registry serves here. It gives Bogus'
 * Faker a Country() extension whose Name() returns a country name, handing on to Bogus' own
 * country names.
 */
using Bogus;

namespace CountryData.Bogus;

/// <summary>
/// Country data extensions for <see cref="Faker"/>.
/// </summary>
public static class CountryDataFakerExtensions
{
    /// <summary>
    /// Gives the country data of the faker's locale.
    /// </summary>
    public static CountryDataSet Country(this Faker faker)
    {
        ArgumentNullException.ThrowIfNull(faker);

        return new CountryDataSet(faker);
    }
}

/// <summary>
/// Country data drawn from one faker.
/// </summary>
public sealed class CountryDataSet(Faker faker)
{
    /// <summary>
    /// A random country name.
    /// </summary>
    public string Name() => faker.Address.Country();
}
