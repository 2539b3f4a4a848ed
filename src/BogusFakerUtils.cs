using System.Collections;
using System.Globalization;
using Bogus;
using CountryData.Bogus;

namespace Jalnovik.TestTools;
/// <summary>
/// Provides utility methods for generating fake data for testing purposes.
/// </summary>
public static partial class BogusFakerUtils
{
    /// <summary>
    /// Generates a list of fake <see cref="MockPerson"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockPerson"/> objects.</returns>
    public static IList<MockPerson> FakeMockPerson(string locale, int count) =>
        new Faker<MockPerson>(locale)
            .CustomInstantiator(_ => new MockPerson())
            .RuleFor(e => e.Name, f => f.Name.FullName())
            .RuleFor(u => u.Email, f => f.Internet.Email())
            .RuleFor(e => e.Category, f => f.PickRandom<PersonCategory>())
            .RuleFor(e => e.Id, _ => Guid.CreateVersion7())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockProductWithTenantId"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockProductWithTenantId"/> objects.</returns>
    public static IList<MockProductWithTenantId> FakeMockProductWithTenantId(string locale, int count) =>
        new Faker<MockProductWithTenantId>(locale)
            .CustomInstantiator(_ => new MockProductWithTenantId())
            .RuleFor(e => e.Name, f => f.Name.FullName())
            .RuleFor(e => e.TenantId, f => Guid.CreateVersion7().ToString())
            .RuleFor(e => e.ProductId, _ => Guid.CreateVersion7())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockNation"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockNation"/> objects.</returns>
    public static IList<MockNation> FakeMockNation(string locale, int count) =>
        new Faker<MockNation>(locale)
            .CustomInstantiator(_ => new MockNation())
            .RuleFor(e => e.Name, f => f.Country().Name())
            .RuleFor(e => e.NationId, _ => Guid.CreateVersion7())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockPosition"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockPosition"/> objects.</returns>
    public static IList<MockPosition> FakeMockPosition(string locale, int count) =>
        new Faker<MockPosition>(locale)
            .CustomInstantiator(_ => new MockPosition())
            .RuleFor(e => e.Latitude, f => f.Address.Latitude())
            .RuleFor(e => e.Longitude, f => f.Address.Longitude())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockWeatherForecast"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockWeatherForecast"/> objects.</returns>
    public static IList<MockWeatherForecast> FakeMockWeatherForecast(string locale, int count) =>
        new Faker<MockWeatherForecast>(locale)
            .CustomInstantiator(_ => new MockWeatherForecast())
            .RuleFor(e => e.WeatherForecastId, _ => Guid.CreateVersion7())
            .RuleFor(e => e.Date, f => f.Date.Recent())
            .RuleFor(e => e.TemperatureC, f => f.Random.Int(0, 100))
            .RuleFor(e => e.Summary, f => f.Lorem.Sentence())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockCustomer"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockCustomer"/> objects.</returns>
    public static IList<MockCustomer> FakeMockCustomer(string locale, int count) =>
        new Faker<MockCustomer>(locale)
            .CustomInstantiator(_ => new MockCustomer())
            .RuleFor(e => e.Name, f => f.Name.FullName())
            .RuleFor(e => e.IsDeleted, false)
            .RuleFor(e => e.DateOfBirth, f => RandomDate(f, 20, 50))
            .RuleFor(e => e.Salary, f => f.Random.Number(10000, 120000))
            .RuleFor(u => u.Contact, f => new MockCustomer.MockContactDetails
            {
                Address = new MockCustomer.MockAddress
                {
                    City = f.Address.City(),
                    Country = f.Address.Country(),
                    Postcode = f.Address.ZipCode(),
                    Street = f.Address.StreetAddress()
                },
                Phone = f.Phone.PhoneNumber()
            })
            .RuleFor(e => e.CustomerId, _ => Guid.CreateVersion7())
            .Generate(count);


    private static DateOnly RandomDate(Faker f, int minYearsAgo, int maxYearsAgo)
    {
        if (minYearsAgo < 0)
            minYearsAgo = 20;
        if (maxYearsAgo < 0)
            maxYearsAgo = 60;
        if (maxYearsAgo <= minYearsAgo)
            (maxYearsAgo, minYearsAgo) = (minYearsAgo, maxYearsAgo);

        var minDate = DateTime.Now.AddYears(-maxYearsAgo);
        var maxDate = DateTime.Now.AddYears(-minYearsAgo);

        var randomDateTime = f.Date.Between(minDate, maxDate);
        return DateOnly.FromDateTime(randomDateTime);
    }

    /// <summary>
    /// Generates a list of fake <see cref="MockUserAccount"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockUserAccount"/> objects.</returns>
    public static IList<MockUserAccount> FakeMockUserAccount(string locale, int count)
    {
        return new Faker<MockUserAccount>(locale)
            .CustomInstantiator(_ => new MockUserAccount())
            .RuleFor(e => e.UserName, f => f.Internet.Email())
            .RuleFor(e => e.Email, (_, e) => e.UserName)
            .RuleFor(e => e.PhoneNumber, f => f.Phone.PhoneNumber())
            .RuleFor(e => e.Status, f => f.Random.Enum<MockUserAccount.UserAccountStatus>())
            .RuleFor(e => e.UserProfile, _ => FakeMockUserProfiles(locale, 1)[0])
            .Generate(count);
    }

    /// <summary>
    /// Generates a list of fake <see cref="MockUserProfile"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockUserProfile"/> objects.</returns>
    public static IList<MockUserProfile> FakeMockUserProfiles(string locale, int count) =>
        new Faker<MockUserProfile>(locale)
            .CustomInstantiator(_ => new MockUserProfile())
            .RuleFor(e => e.TitleName, f => f.Name.Prefix())
            .RuleFor(e => e.FirstName, f => f.Name.FirstName())
            .RuleFor(e => e.LastName, f => f.Name.LastName())
            .RuleFor(e => e.UserAccountId, _ => Guid.CreateVersion7())
            .RuleFor(e => e.UserProfileId, _ => Guid.CreateVersion7())
            .RuleFor(e => e.Sex, f => f.Random.Enum<Sex>())
            .RuleFor(e => e.Nationality, f => f.Random.Enum<EnumCountry>())
            .RuleFor(e => e.DateOfBirth, f => f.Date.PastDateOnly(20))
            .RuleFor(e => e.Gender, _ => "Male")
            .RuleFor(e => e.TitleName, _ => "Mr.")
            .RuleFor(e => e.SelfIntroduction, f => f.Lorem.Sentence())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockCountry"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockCountry"/> objects.</returns>
    public static IList<MockCountry> FakeMockCountries(string locale, int count)
    {
        return new Faker<MockCountry>(locale)
            .CustomInstantiator(_ => new MockCountry())
            .RuleFor(e => e.Name, f => f.Address.Country())
            .RuleFor(e => e.Region, f => f.Random.Enum<Nager.Country.Region>())
            .RuleFor(e => e.ISOCode, f => f.Address.CountryCode(Bogus.DataSets.Iso3166Format.Alpha3))
            .Generate(count);
    }

    /// <summary>
    /// Generates a list of fake <see cref="MockAnchorSchema.Product"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockAnchorSchema.Product"/> objects.</returns>
    public static IList<MockAnchorSchema.Product> FakeMockAnchorSchemaProduct(string locale, int count) =>
        new Faker<MockAnchorSchema.Product>(locale)
            .CustomInstantiator(f => new MockAnchorSchema.Product())
            .RuleFor(e => e.ProductId, f => f.Random.Int(int.MinValue, int.MaxValue))
            .RuleFor(e => e.Name, f => f.Commerce.ProductName())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockAnchorSchema.Price"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockAnchorSchema.Price"/> objects.</returns>
    public static IList<MockAnchorSchema.Price> FakeMockAnchorSchemaPrice(string locale, int count) =>
        new Faker<MockAnchorSchema.Price>(locale)
            .CustomInstantiator(f => new MockAnchorSchema.Price())
            .RuleFor(e => e.ProductId, f => f.Random.Int(int.MinValue, int.MaxValue))
            .RuleFor(e => e.Value, f => f.Random.Decimal(0.01M, 1000.00M))
            .RuleFor(e => e.EffectiveFrom, f => f.Date.Recent())
            .RuleFor(e => e.EffectiveTo, f => f.Random.Bool() ? f.Date.Soon() : null)
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MemoryStream"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MemoryStream"/> objects.</returns>
    public static IList<MemoryStream> FakeMockMemoryStream(string locale, int count)
    {
        var faker = new Faker<MemoryStream>(locale)
            .CustomInstantiator(f => new MemoryStream(f.Random.Bytes(100)));
        return faker.Generate(count);
    }

    /// <summary>
    /// Generates a list of fake <see cref="MockCustomTypeClass"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <param name="subTypeCount">The number of sub-items to generate.</param>
    /// <returns>A list of fake <see cref="MockCustomTypeClass"/> objects.</returns>
    public static IList<MockCustomTypeClass> FakeMockCustomType(string locale, int count, int subTypeCount) =>
        new Faker<MockCustomTypeClass>(locale)
            .CustomInstantiator(_ => new MockCustomTypeClass())
            .RuleFor(m => m.Id, f => f.Random.Int(int.MinValue, int.MaxValue))
            .RuleFor(m => m.Name, f => f.Person.FullName)
            .RuleFor(m => m.NestedData, f => FakeMockCustomSubTypes(locale, subTypeCount))
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockCustomSubTypeClass"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockCustomSubTypeClass"/> objects.</returns>
    public static IList<MockCustomSubTypeClass> FakeMockCustomSubTypes(string locale, int count) =>
        new Faker<MockCustomSubTypeClass>(locale)
            .CustomInstantiator(_ => new MockCustomSubTypeClass())
            .RuleFor(s => s.SubId, f => f.Random.Int(int.MinValue, int.MaxValue))
            .RuleFor(s => s.SubName, f => f.Person.FullName)
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockCommonTypesModel"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockCommonTypesModel"/> objects.</returns>
    public static IList<MockCommonTypesModel> FakeMockCommonTypesModels(string locale, int count) =>
        new Faker<MockCommonTypesModel>(locale)
            .CustomInstantiator(_ => new MockCommonTypesModel())
            .RuleFor(m => m.BoolProperty, f => f.Random.Bool())
            .RuleFor(m => m.ByteProperty, f => f.Random.Byte())
            .RuleFor(m => m.SByteProperty, f => f.Random.SByte())
            .RuleFor(m => m.IntProperty, f => f.Random.Int())
            .RuleFor(m => m.UIntProperty, f => f.Random.UInt())
            .RuleFor(m => m.FloatProperty, f => f.Random.Float())
            .RuleFor(m => m.DoubleProperty, f => f.Random.Double())
            .RuleFor(m => m.DecimalProperty, f => f.Random.Decimal())
            .RuleFor(m => m.ShortProperty, f => f.Random.Short())
            .RuleFor(m => m.UShortProperty, f => f.Random.UShort())
            .RuleFor(m => m.LongProperty, f => f.Random.Long())
            .RuleFor(m => m.ULongProperty, f => f.Random.ULong())
            .RuleFor(m => m.CharProperty, f => f.Random.Char())
            .RuleFor(m => m.StringProperty, f => f.Random.String())
            .RuleFor(m => m.GuidProperty, f => f.Random.Guid())
            .RuleFor(m => m.DateTimeProperty, f => f.Date.Recent())
            .RuleFor(m => m.TimeSpanProperty, f => f.Date.Timespan())
            .RuleFor(m => m.DateOnlyProperty, f => DateOnly.FromDateTime(f.Date.Recent()))
            .RuleFor(m => m.TimeOnlyProperty, f => TimeOnly.FromDateTime(f.Date.Recent()))
            .RuleFor(m => m.HalfProperty, f => (Half)f.Random.Float())
            .RuleFor(m => m.Int128Property, f => (Int128)f.Random.Long())
            .RuleFor(m => m.UInt128Property, f => (UInt128)f.Random.ULong())
            .RuleFor(m => m.NullableIntProperty, f => f.Random.Int())
            .RuleFor(m => m.NullableDoubleProperty, f => f.Random.Double())
            .RuleFor(m => m.NullableDecimalProperty, f => f.Random.Decimal())
            .RuleFor(m => m.NullableBoolProperty, f => f.Random.Bool())
            .RuleFor(m => m.StringListProperty, f => f.Make(5, () => f.Lorem.Word()).ToList())
            .RuleFor(m => m.DictionaryStringIntProperty, f => f.Make(5, () => new KeyValuePair<string, int>(f.Lorem.Word(), f.Random.Int())).DistinctBy(x => x.Key, StringComparer.OrdinalIgnoreCase).ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase))
            .RuleFor(m => m.TupleStringIntProperty, f => new Tuple<string, int>(f.Lorem.Word(), f.Random.Int()))
            .RuleFor(m => m.DayOfWeekEnumProperty, f => f.PickRandom<DayOfWeek>())
            .RuleFor(m => m.JsonColumnProperty, FakeMockCustomType(locale, 1, count).FirstOrDefault())
            .RuleFor(m => m.JsonColumnProperties, FakeMockCustomType(locale, count, count))
            .RuleFor(m => m.TypeProperty, f => f.Random.GetType())
            .RuleFor(m => m.UriProperty, f => new Uri(f.Internet.Url()))
            .RuleFor(m => m.CultureInfoProperty, f => new CultureInfo(locale))
            .RuleFor(m => m.DateTimeOffsetProperty, f => f.Date.PastOffset(1, null))
            .RuleFor(m => m.DynamicProperty, f => f.Commerce)
            .RuleFor(m => m.ObjectProperty, f => f.Address)
            .RuleFor(m => m.TypeProperty, _ => typeof(Guid))
            .RuleFor(m => m.StringArrayProperty, f => f.Random.WordsArray(5))
            .RuleFor(m => m.KeyValuePairStringIntProperty, f => new KeyValuePair<string, int>(f.Random.Word(), f.Random.Int(0, 100)))
            .RuleFor(m => m.ValueTupleStringIntProperty, f => new ValueTuple<string, int>(f.Random.Word(), f.Random.Int(0, 100)))
            .RuleFor(m => m.HashSetStringProperty, f => new HashSet<string>(f.Random.WordsArray(5), StringComparer.OrdinalIgnoreCase))
            .RuleFor(m => m.LinkedListStringProperty, f => new LinkedList<string>(f.Random.WordsArray(5)))
            .RuleFor(m => m.QueueStringProperty, f => new Queue<string>(f.Random.WordsArray(5)))
            .RuleFor(m => m.StackStringProperty, f => new Stack<string>(f.Random.WordsArray(5)))
            .RuleFor(m => m.ArrayListProperty, f => new ArrayList(f.Random.WordsArray(5)))
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockEmployee"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockEmployee"/> objects.</returns>
    public static IList<MockEmployee> FakeMockHierarchySchemaMockEmployee(string locale, int count) =>
        new Faker<MockEmployee>(locale)
            .CustomInstantiator(_ => new MockEmployee())
            .RuleFor(e => e.EmployeeId, _ => Guid.CreateVersion7())
            .RuleFor(e => e.FirstName, f => f.Person.FirstName)
            .RuleFor(e => e.LastName, f => f.Person.LastName)
            .RuleFor(e => e.Locale, locale)
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockDepartment"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockDepartment"/> objects.</returns>
    public static IList<MockDepartment> FakeMockHierarchySchemaMockDepartment(string locale, int count) =>
        new Faker<MockDepartment>(locale)
            .CustomInstantiator(_ => new MockDepartment())
            .RuleFor(e => e.DepartmentId, f => Guid.CreateVersion7())
            .RuleFor(e => e.Name, f => f.Commerce.Department(3))
            .RuleFor(e => e.Employees, _ => FakeMockHierarchySchemaMockEmployee(locale, count))
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockOrganization"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockOrganization"/> objects.</returns>
    public static IList<MockOrganization> FakeMockHierarchySchemaMockOrganization(string locale, int count) =>
        new Faker<MockOrganization>(locale)
            .CustomInstantiator(f => new MockOrganization())
            .RuleFor(e => e.OrganizationId, _ => Guid.CreateVersion7())
            .RuleFor(e => e.Name, f => f.Company.CompanyName())
            .RuleFor(e => e.Departments, _ => FakeMockHierarchySchemaMockDepartment(locale, count))
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockStarSchema.MockProductDimension"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockStarSchema.MockProductDimension"/> objects.</returns>
    public static IList<MockStarSchema.MockProductDimension> FakeMockStarSchemaProductDimension(string locale, int count) =>
        new Faker<MockStarSchema.MockProductDimension>(locale)
            .CustomInstantiator(f => new MockStarSchema.MockProductDimension())
            .RuleFor(p => p.ProductId, f => f.Random.Guid())
            .RuleFor(p => p.Name, f => f.Commerce.ProductName())
            .RuleFor(p => p.Price, f => f.Random.Decimal(0.5M, 1000M))
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockStarSchema.MockCustomerDimension"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockStarSchema.MockCustomerDimension"/> objects.</returns>
    public static IList<MockStarSchema.MockCustomerDimension> FakeMockStarSchemaCustomerDimension(string locale, int count) =>
        new Faker<MockStarSchema.MockCustomerDimension>(locale)
            .CustomInstantiator(f => new MockStarSchema.MockCustomerDimension())
            .RuleFor(c => c.CustomerId, f => f.Random.Guid())
            .RuleFor(c => c.FirstName, f => f.Person.FirstName)
            .RuleFor(c => c.LastName, f => f.Person.LastName)
            .RuleFor(c => c.Email, f => f.Person.Email)
            .RuleFor(c => c.Phone, f => f.Phone.PhoneNumber())
            .Generate(count);

    /// <summary>
    /// Generates a list of fake <see cref="MockStarSchema.MockSalesFact"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockStarSchema.MockSalesFact"/> objects.</returns>
    public static IList<MockStarSchema.MockSalesFact> FakeMockStarSchemaSalesFact(string locale, int count)
    {
        var mockProduct = FakeMockStarSchemaProductDimension(locale, 1)[0];
        var mockCustomer = FakeMockStarSchemaCustomerDimension(locale, 1)[0];
        return new Faker<MockStarSchema.MockSalesFact>(locale)
            .CustomInstantiator(f => new MockStarSchema.MockSalesFact())
            .RuleFor(s => s.SalesFactId, f => f.Random.Guid())
            .RuleFor(s => s.Amount, f => f.Random.Decimal(1, 10000))
            .RuleFor(s => s.Quantity, f => f.Random.Int(1, 100))
            .RuleFor(s => s.TransactionDate, f => DateOnly.FromDateTime(f.Date.Recent()))
            .RuleFor(s => s.ProductId, f => mockProduct.ProductId)
            .RuleFor(s => s.ProductDimension, _ => mockProduct)
            .RuleFor(s => s.CustomerId, f => mockCustomer.CustomerId)
            .RuleFor(s => s.CustomerDimension, _ => mockCustomer)
            .Generate(count);
    }

    /// <summary>
    /// Generates a list of fake <see cref="MockStringSyntaxModel"/> objects.
    /// </summary>
    /// <param name="locale">The locale to use for data generation.</param>
    /// <param name="count">The number of items to generate.</param>
    /// <returns>A list of fake <see cref="MockStringSyntaxModel"/> objects.</returns>
    public static IList<MockStringSyntaxModel> FakeMockStringSyntaxModel(string locale, int count) =>
        new Faker<MockStringSyntaxModel>(locale)
            .CustomInstantiator(_ => new MockStringSyntaxModel())
            .RuleFor(m => m.GuidString, f => f.Random.Guid().ToString())
            .RuleFor(m => m.NumericString, f => f.Random.Number().ToString())
            .RuleFor(m => m.TimeSpanString, f => f.Date.Timespan().ToString())
            .RuleFor(m => m.DateTimeString, f => f.Date.Recent().ToString("o"))
            .RuleFor(m => m.TimeOnlyString, f => f.Date.Recent().TimeOfDay.ToString())
            .RuleFor(m => m.DateOnlyString, f => f.Date.Recent().Date.ToString("yyyy-MM-dd"))
            .RuleFor(m => m.UriString, f => f.Internet.Url())
            .RuleFor(m => m.JsonString, f => "{\"name\":\"" + f.Name.FullName() + "\", \"age\":" + f.Random.Number(1, 100).ToString() + "}")
            .RuleFor(m => m.RegexString, _ => RegexString().ToString())
            .RuleFor(m => m.XmlString, _ => new System.Xml.Linq.XElement("Root", new System.Xml.Linq.XElement("Child", "Value")).ToString())
            .Generate(count);

    [System.Text.RegularExpressions.GeneratedRegex("[a-zA-Z]{10}")]
    private static partial System.Text.RegularExpressions.Regex RegexString();
}
