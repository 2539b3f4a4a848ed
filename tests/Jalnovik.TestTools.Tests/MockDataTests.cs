/*
 * Tests the mock data helpers against EF Core's in-memory provider, the HttpContext and task
 * fakes, and the mock domain models with their validation and key mappings. The insert and query
 * helpers resolve MockDbContext from the provider. MockModelDbContext only builds a model, so the
 * foreign keys can be inspected. Each test uses a database named by a new GUID, so no stored data
 * is shared between tests.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Jalnovik.TestTools.Tests;

/// <summary>
/// A caller's DbContext, as a test project that uses MockUtils has one.
/// </summary>
public class MockDbContext(DbContextOptions<MockDbContext> options) : DbContext(options)
{
    /// <summary>
    /// A DbSet property lets EF discover the entity type when it builds the model; Set&lt;T&gt;()
    /// is called on every access.
    /// </summary>
    public DbSet<MockPerson> People => Set<MockPerson>();

    public DbSet<MockNation> Nations => Set<MockNation>();
}

public class MockUtilsTests
{
    /// <summary>
    /// A fresh GUID gives each provider its own in-memory store; AddDbContext registers the context
    /// as scoped, so the direct delete below resolves it from a scope.
    /// </summary>
    private static ServiceProvider CreateServices()
    {
        var databaseName = Guid.NewGuid().ToString();
        return new ServiceCollection()
            .AddDbContext<MockDbContext>(options => options.UseInMemoryDatabase(databaseName))
            .BuildServiceProvider();
    }

    [Fact]
    public async Task InsertQueryAndDeleteMockData()
    {
        await using var services = CreateServices();
        var people = BogusFakerUtils.FakeMockPerson("en", 3);
        var nation = BogusFakerUtils.FakeMockNation("en", 1)[0];

        // The nation goes in first with the default flag. The people then go in with
        // deleteAllExistingData false, so the nation stays.
        await services.InsertMockDataAsync<MockNation, MockDbContext>(nation);
        await services.InsertMockDataAsync<MockPerson, MockDbContext>(people, deleteAllExistingData: false);
        Assert.Single(await services.QueryMockDataAsync<MockNation, MockDbContext>(_ => true));
        var found = await services.QueryMockDataAsync<MockPerson, MockDbContext>(p => p.Id == people[1].Id);
        Assert.Equal(people[1].Name, Assert.Single(found).Name);

        // Inserting with the default flag clears the existing rows of both mock types, so one
        // person and no nation remain.
        await services.InsertMockDataAsync<MockPerson, MockDbContext>(BogusFakerUtils.FakeMockPerson("en", 1)[0]);
        Assert.Empty(await services.QueryMockDataAsync<MockNation, MockDbContext>(_ => true));
        Assert.Single(await services.QueryMockDataAsync<MockPerson, MockDbContext>(_ => true));

        await using (var scope = services.CreateAsyncScope())
        {
            // This helper takes a context instead of the provider, so one is resolved from an
            // async scope that is disposed before the check.
            await MockUtils.DeleteAllMockDataAsync(scope.ServiceProvider.GetRequiredService<MockDbContext>());
        }
        Assert.Empty(await services.QueryMockDataAsync<MockPerson, MockDbContext>(_ => true));
    }

    [Fact]
    public async Task CreateHttpContext_SetsRequestAndResponse()
    {
        // The arguments are the request Accept header, the response content type, the status code
        // and a body written to both streams, each readable from the start.
        var context = MockUtils.CreateHttpContext("text/csv", "text/plain", 418, "a,b");

        Assert.Equal("text/csv", context.Request.Headers.Accept.ToString());
        Assert.Equal(418, context.Response.StatusCode);
        Assert.Equal("text/plain", context.Response.ContentType);
        Assert.Equal("a,b", await new StreamReader(context.Request.Body).ReadToEndAsync(TestContext.Current.CancellationToken));
        Assert.Equal("a,b", await new StreamReader(context.Response.Body).ReadToEndAsync(TestContext.Current.CancellationToken));
    }

    [Fact]
    public async Task TaskMocks_ThrowAndHonourCancellation()
    {
        // The error message names the given service. The long-running mock asks for 60 s, but the
        // 20 ms token must cancel it.
        var error = await Assert.ThrowsAsync<ApplicationException>(() => MockUtils.MockErrorTaskAsync("OrderService"));
        using var cancellation = new CancellationTokenSource(TimeSpan.FromMilliseconds(20));

        Assert.Contains("OrderService", error.Message);
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => MockUtils.MockLongRunningTaskAsync(60_000, cancellation.Token));
    }
}

public class MockDomainModelTests
{
    [Fact]
    public void MockDepartment_ManagesEmployees()
    {
        var department = new MockDepartment();
        var first = new MockEmployee("Anna", "Berg", 3000, "sv");
        department.AddEmployee(first);
        // A null list is accepted and ignored, and an empty department averages to 0.
        department.AddEmployees(null!);
        Assert.Equal(0, new MockDepartment().CalculateAverageSalary());

        department.AddEmployees([new MockEmployee("Anna", "Lund", 5000, "sv")]);

        Assert.Equal(2, department.Employees.Count);
        Assert.Same(first, department.FindEmployee("Anna"));
        // Lookup by first name is case-sensitive and returns the first match; the average is (3000
        // + 5000) / 2 = 4000.
        Assert.Null(department.FindEmployee("anna"));
        Assert.Equal(4000, department.CalculateAverageSalary());
    }

    [Fact]
    public void Models_ComputeNamesAndAge()
    {
        Assert.Equal("Anna Berg", new MockEmployee("Anna", "Berg", 0, null).FullName());
        // A null first name becomes empty, which leaves a leading space.
        Assert.Equal(" Berg", new MockEmployee(null, "Berg", 0, null).FullName());
        Assert.Equal("Ada Lovelace", new MockUserProfile { FirstName = "Ada", LastName = "Lovelace" }.FullName);
        // The middle name is placed between first and last name when present.
        Assert.Equal("Ada King Lovelace", new MockUserProfile { FirstName = "Ada", MiddleName = "King", LastName = "Lovelace" }.FullName);
        // Age counts whole years only: a birthday that falls tomorrow gives 29, not 30.
        Assert.Equal(30, new MockCustomer { DateOfBirth = DateOnly.FromDateTime(DateTime.UtcNow).AddYears(-30) }.Age);
        Assert.Equal(29, new MockCustomer { DateOfBirth = DateOnly.FromDateTime(DateTime.UtcNow).AddDays(1).AddYears(-30) }.Age);
    }

    [Fact]
    public void MockUserAccount_ValidatesWithResourceDisplayNames()
    {
        static List<ValidationResult> Validate(MockUserAccount account)
        {
            var results = new List<ValidationResult>();
            // validateAllProperties true runs every attribute, not only Required.
            Validator.TryValidateObject(account, new ValidationContext(account), results, validateAllProperties: true);
            return results;
        }

        Assert.Empty(Validate(new MockUserAccount { PhoneNumber = "+441234567890" }));
        // A number with a leading plus passes, while 13 digits without one fail with the resource
        // key as the message.
        var phone = Assert.Single(Validate(new MockUserAccount { PhoneNumber = "1234567890123" }));
        Assert.Equal("PhoneNumberInvalid", phone.ErrorMessage);
        // A 255-character address (250 plus "@x.io") fails once. Its message uses the resource
        // display name and names only the Email member.
        var email = Assert.Single(Validate(new MockUserAccount { Email = new string('a', 250) + "@x.io" }));
        Assert.Contains(MockDomainModels.AccountEmailAddress, email.ErrorMessage);
        Assert.Equal("Email address", MockDomainModels.AccountEmailAddress);
        Assert.Equal(nameof(MockUserAccount.Email), Assert.Single(email.MemberNames));
    }
}

public class MockModelDbContext(DbContextOptions<MockModelDbContext> options) : DbContext(options)
{
    public DbSet<MockUserAccount> UserAccounts => Set<MockUserAccount>();

    public DbSet<MockStarSchema.MockSalesFact> SalesFacts => Set<MockStarSchema.MockSalesFact>();

    /// <summary>
    /// The profile's three complex properties become owned types, and the star-schema classes get
    /// explicit keys through HasKey.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<MockUserProfile>(profile =>
        {
            profile.OwnsOne(p => p.Occupation);
            profile.OwnsOne(p => p.Preferences);
            profile.OwnsOne(p => p.Consents);
        });
        modelBuilder.Entity<MockStarSchema.MockSalesFact>().HasKey(s => s.SalesFactId);
        modelBuilder.Entity<MockStarSchema.MockProductDimension>().HasKey(p => p.ProductId);
        modelBuilder.Entity<MockStarSchema.MockCustomerDimension>().HasKey(c => c.CustomerId);
    }
}

public class MockModelMappingTests
{
    [Fact]
    public void EntityModels_MapTheirForeignKeys()
    {
        using var context = new MockModelDbContext(new DbContextOptionsBuilder<MockModelDbContext>().UseInMemoryDatabase(Guid.NewGuid().ToString()).Options);

        // Building the model is enough to inspect navigations; no rows are stored.
        var account = context.Model.FindEntityType(typeof(MockUserAccount))!;
        var fact = context.Model.FindEntityType(typeof(MockStarSchema.MockSalesFact))!;

        // Each navigation must resolve to a foreign key made of exactly one property, the one
        // named here.
        Assert.Equal(nameof(MockUserAccount.MockUserProfileId), Assert.Single(account.FindNavigation(nameof(MockUserAccount.UserProfile))!.ForeignKey.Properties).Name);
        Assert.Equal(nameof(MockStarSchema.MockSalesFact.ProductId), Assert.Single(fact.FindNavigation(nameof(MockStarSchema.MockSalesFact.ProductDimension))!.ForeignKey.Properties).Name);
        Assert.Equal(nameof(MockStarSchema.MockSalesFact.CustomerId), Assert.Single(fact.FindNavigation(nameof(MockStarSchema.MockSalesFact.CustomerDimension))!.ForeignKey.Properties).Name);
    }
}
