/*
 * Checks the fake data generators and data attributes. Every FakeMock generator must return the
 * requested number of non-null items, generators must honour their own rules such as age ranges
 * and matching keys, and each AutoFake attribute must fill its theory's array parameters to the
 * given count. The generator table doubles as a registry, tied by count to the FakeMock methods
 * that BogusFakerUtils exposes.
 */
using System.Collections;
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Jalnovik.TestTools.Tests;

public class BogusFakerUtilsTests
{
    [Fact]
    public void Generators_ReturnCountFilledItems()
    {
        const string locale = "de";
        // Casting to IList lets one loop treat every generator's result alike; the keys use
        // nameof, so renaming a method breaks the build here.
        var generators = new Dictionary<string, Func<int, IList>>
        {
            [nameof(BogusFakerUtils.FakeMockPerson)] = n => (IList)BogusFakerUtils.FakeMockPerson(locale, n),
            [nameof(BogusFakerUtils.FakeMockProductWithTenantId)] = n => (IList)BogusFakerUtils.FakeMockProductWithTenantId(locale, n),
            [nameof(BogusFakerUtils.FakeMockNation)] = n => (IList)BogusFakerUtils.FakeMockNation(locale, n),
            [nameof(BogusFakerUtils.FakeMockPosition)] = n => (IList)BogusFakerUtils.FakeMockPosition(locale, n),
            [nameof(BogusFakerUtils.FakeMockWeatherForecast)] = n => (IList)BogusFakerUtils.FakeMockWeatherForecast(locale, n),
            [nameof(BogusFakerUtils.FakeMockCustomer)] = n => (IList)BogusFakerUtils.FakeMockCustomer(locale, n),
            [nameof(BogusFakerUtils.FakeMockUserAccount)] = n => (IList)BogusFakerUtils.FakeMockUserAccount(locale, n),
            [nameof(BogusFakerUtils.FakeMockUserProfiles)] = n => (IList)BogusFakerUtils.FakeMockUserProfiles(locale, n),
            [nameof(BogusFakerUtils.FakeMockCountries)] = n => (IList)BogusFakerUtils.FakeMockCountries(locale, n),
            [nameof(BogusFakerUtils.FakeMockAnchorSchemaProduct)] = n => (IList)BogusFakerUtils.FakeMockAnchorSchemaProduct(locale, n),
            [nameof(BogusFakerUtils.FakeMockAnchorSchemaPrice)] = n => (IList)BogusFakerUtils.FakeMockAnchorSchemaPrice(locale, n),
            [nameof(BogusFakerUtils.FakeMockMemoryStream)] = n => (IList)BogusFakerUtils.FakeMockMemoryStream(locale, n),
            [nameof(BogusFakerUtils.FakeMockCustomType)] = n => (IList)BogusFakerUtils.FakeMockCustomType(locale, n, 2),
            [nameof(BogusFakerUtils.FakeMockCustomSubTypes)] = n => (IList)BogusFakerUtils.FakeMockCustomSubTypes(locale, n),
            [nameof(BogusFakerUtils.FakeMockCommonTypesModels)] = n => (IList)BogusFakerUtils.FakeMockCommonTypesModels(locale, n),
            [nameof(BogusFakerUtils.FakeMockHierarchySchemaMockEmployee)] = n => (IList)BogusFakerUtils.FakeMockHierarchySchemaMockEmployee(locale, n),
            [nameof(BogusFakerUtils.FakeMockHierarchySchemaMockDepartment)] = n => (IList)BogusFakerUtils.FakeMockHierarchySchemaMockDepartment(locale, n),
            [nameof(BogusFakerUtils.FakeMockHierarchySchemaMockOrganization)] = n => (IList)BogusFakerUtils.FakeMockHierarchySchemaMockOrganization(locale, n),
            [nameof(BogusFakerUtils.FakeMockStarSchemaProductDimension)] = n => (IList)BogusFakerUtils.FakeMockStarSchemaProductDimension(locale, n),
            [nameof(BogusFakerUtils.FakeMockStarSchemaCustomerDimension)] = n => (IList)BogusFakerUtils.FakeMockStarSchemaCustomerDimension(locale, n),
            [nameof(BogusFakerUtils.FakeMockStarSchemaSalesFact)] = n => (IList)BogusFakerUtils.FakeMockStarSchemaSalesFact(locale, n),
            [nameof(BogusFakerUtils.FakeMockStringSyntaxModel)] = n => (IList)BogusFakerUtils.FakeMockStringSyntaxModel(locale, n),
        };

        // Counts public methods named FakeMock*, so a new generator not listed above fails this
        // check; an overload would be counted twice.
        Assert.Equal(typeof(BogusFakerUtils).GetMethods().Count(m => m.Name.StartsWith("FakeMock", StringComparison.Ordinal)), generators.Count);
        foreach (var (name, generate) in generators)
        {
            var items = generate(3);
            // The generator name is the failure message, showing which entry returned too few
            // items or a null.
            Assert.True(items.Count == 3 && items.Cast<object>().All(i => i is not null), name);
        }
        // Locale-sensitive spot checks: the German locale still yields names, emails with @, phone
        // numbers with a digit, and the locale carried into employees and CultureInfo.
        Assert.All(BogusFakerUtils.FakeMockNation(locale, 3), n => Assert.False(string.IsNullOrWhiteSpace(n.Name)));
        Assert.All(BogusFakerUtils.FakeMockPerson(locale, 3), p => Assert.Contains("@", p.Email));
        Assert.All(BogusFakerUtils.FakeMockUserAccount(locale, 3), a => Assert.Matches(@"\d", a.PhoneNumber));
        Assert.All(BogusFakerUtils.FakeMockHierarchySchemaMockEmployee(locale, 3), e => Assert.Equal(locale, e.Locale));
        Assert.All(BogusFakerUtils.FakeMockCommonTypesModels(locale, 2), m => Assert.Equal(locale, m.CultureInfoProperty.Name));
    }

    [Fact]
    public void Generators_ApplyTheirRules()
    {
        var today = DateOnly.FromDateTime(DateTime.Now);
        Assert.All(BogusFakerUtils.FakeMockCustomer("en", 20), c =>
        {
            // Birth dates must fall 20 to 50 years back with a day of slack on each side: for
            // today D the range runs from D minus 50 years and 1 day to D minus 20 years plus 1
            // day.
            Assert.InRange(c.DateOfBirth, today.AddYears(-50).AddDays(-1), today.AddYears(-20).AddDays(1));
            Assert.False(c.IsDeleted);
        });
        var accounts = BogusFakerUtils.FakeMockUserAccount("en", 10);
        // UserName copies Email; the next check makes sure emails still differ between accounts.
        Assert.All(accounts, a => Assert.Equal(a.Email, a.UserName));
        // More than one distinct email among ten accounts rules out a generator that reuses one
        // value.
        Assert.True(accounts.Select(a => a.Email).Distinct().Count() > 1);
        Assert.All(BogusFakerUtils.FakeMockStarSchemaSalesFact("en", 3), s =>
        {
            // Each fact's foreign keys must equal the ids of the dimensions it embeds.
            Assert.Equal(s.ProductDimension.ProductId, s.ProductId);
            Assert.Equal(s.CustomerDimension.CustomerId, s.CustomerId);
        });
        // The third argument sets how many nested items each object gets: 4 here, 2 in the table
        // above.
        Assert.All(BogusFakerUtils.FakeMockCustomType("en", 3, 4), c => Assert.Equal(4, c.NestedData.Count));
        Assert.All(BogusFakerUtils.FakeMockStringSyntaxModel("en", 5), m =>
        {
            // Each Parse throws on malformed text, which fails the test; the return values are not
            // needed.
            Guid.Parse(m.GuidString!, CultureInfo.InvariantCulture);
            int.Parse(m.NumericString!, CultureInfo.InvariantCulture);
            TimeSpan.Parse(m.TimeSpanString!, CultureInfo.InvariantCulture);
            DateTime.Parse(m.DateTimeString!, CultureInfo.InvariantCulture);
            TimeOnly.Parse(m.TimeOnlyString!, CultureInfo.InvariantCulture);
            // ParseExact pins the date to the year, month, day form yyyy-MM-dd.
            DateOnly.ParseExact(m.DateOnlyString!, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Assert.True(Uri.IsWellFormedUriString(m.UriString, UriKind.Absolute));
            JsonDocument.Parse(m.JsonString!).Dispose();
            // The generated pattern must match the fixed sample abcdefghij.
            Assert.Matches(new Regex(m.RegexString!), "abcdefghij");
            XElement.Parse(m.XmlString!);
        });
    }
}

/// <summary>
/// Each attribute fills every array parameter of its theory with count items.
/// </summary>
public class AutoFakeDataAttributeTests
{
    [Theory, AutoFakeCommonTypesModelData(count: 2)]
    public void CommonTypesModelData_FillsArrays(MockCommonTypesModel[] models, MockCustomTypeClass[] types, MockCustomSubTypeClass[] subTypes) =>
        Assert.Equal([2, 2, 2], new[] { models.Length, types.Length, subTypes.Length });

    [Theory, AutoFakeMockStarSchemaData(count: 3)]
    public void StarSchemaData_FillsArrays(MockStarSchema.MockSalesFact[] facts, MockStarSchema.MockProductDimension[] products, MockStarSchema.MockCustomerDimension[] customers) =>
        Assert.Equal([3, 3, 3], new[] { facts.Length, products.Length, customers.Length });

    [Theory, AutoFakeMockStringSyntaxModelData(count: 4)]
    public void StringSyntaxModelData_FillsArray(MockStringSyntaxModel[] models) =>
        Assert.Equal(4, models.Count(m => m.GuidString is not null));

    /// <summary>
    /// The generic argument picks the vector element type; a default Vector128 would mean the field
    /// was never filled.
    /// </summary>
    [Theory, AutoFakeMockVectorTypesModelData<int>(count: 2)]
    public void VectorTypesModelData_FillsArray(MockVectorTypesModel<int>[] models) =>
        Assert.Equal(2, models.Count(m => m.Vector128Property != default));

    [Theory, AutoFakeMockHierarchySchemaData(count: 2)]
    public void HierarchySchemaData_FillsArrays(MockOrganization[] organizations, MockDepartment[] departments, MockEmployee[] employees)
    {
        Assert.Equal([2, 2, 2], new[] { organizations.Length, departments.Length, employees.Length });
        // Each organization also gets count departments, 2 here.
        Assert.All(organizations, o => Assert.Equal(2, o.Departments.Count));
    }
}
