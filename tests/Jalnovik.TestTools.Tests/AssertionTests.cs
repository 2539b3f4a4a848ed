/*
 * Checks the assertion helpers against known good and bad inputs: OData JSON content checks, an
 * assembly scan for async void methods, reflection lookups of concrete subclasses, and
 * VendorNeutralAssert. Each failing case is expected to throw an xUnit exception, and the cases
 * are gathered under Assert.All so every one runs even when an earlier one fails. The small types
 * declared here give the reflection tests a known hierarchy and one async void method to find.
 */
using System.Reflection;
using AwesomeAssertions.Execution;
using Microsoft.Extensions.Primitives;
using Xunit.Sdk;

namespace Jalnovik.TestTools.Tests;

public class ODataAssertUtilsTests
{
    /// <summary>
    /// A full OData page: a context, a count of 2, a two-item value array and a nextLink to the
    /// next page.
    /// </summary>
    private const string Content = """{"@odata.context":"http://host/$metadata#Orders","@odata.count":2,"value":[{"Id":1},{"Id":2}],"@odata.nextLink":"http://host/Orders?$skip=2"}""";

    [Fact]
    public void Assertions_PassOnMatchingContent()
    {
        Content.AssertODataContext();
        Content.AssertODataCount(2);
        Content.AssertODataValueLength(2);
        Content.AssertHasODataValue();
        Content.AssertHasODataNextLink();
        Content.AssertODataNextLink("http://host/Orders?$skip=2");
    }

    [Fact]
    public void Assertions_FailOnOtherContent()
    {
        // Has an empty value array and nothing else, so the checks for context, count and nextLink
        // must fail, and so must AssertHasODataValue.
        const string empty = """{"value":[]}""";
        // A value that is an object rather than an array, and a blank nextLink, count as failures
        // too, not only missing properties.
        Action[] failing =
        [
            () => empty.AssertODataContext(),
            () => empty.AssertODataCount(0),
            () => Content.AssertODataCount(3),
            () => Content.AssertODataValueLength(1),
            () => empty.AssertHasODataValue(),
            () => """{"value":{}}""".AssertODataValueLength(0),
            () => empty.AssertHasODataNextLink(),
            () => """{"@odata.nextLink":""}""".AssertHasODataNextLink(),
            () => Content.AssertODataNextLink("http://host/Orders?$skip=4"),
        ];

        Assert.All(failing, action => Assert.ThrowsAny<XunitException>(action));
    }
}

/// <summary>
/// Gives the async void scan a known hit in this assembly.
/// </summary>
public class AsyncVoidHolder
{
    public async void FireAndForget() => await Task.Yield();
}

/// <summary>
/// Shape has one direct concrete subclass and one reached through the abstract Polygon, so the
/// lookup must walk past abstract levels and leave them out.
/// </summary>
public abstract class Shape;

public class Circle : Shape;

public abstract class Polygon : Shape;

public class Square : Polygon;

/// <summary>
/// OrderRepository closes Repository&lt;int&gt;, and AuditedOrderRepository reaches it only through
/// OrderRepository, testing indirect derivation from an open generic.
/// </summary>
public abstract class Repository<T>;

public class OrderRepository : Repository<int>;

public class AuditedOrderRepository : OrderRepository;

public class AssemblyAssertTests
{
    [Fact]
    public void AssertNoAsyncVoidMethods_FailsNamingTheMethod()
    {
        // The library assembly must pass; this assembly must fail and name the offending method as
        // Type.Method.
        typeof(BogusFakerUtils).Assembly.AssertNoAsyncVoidMethods();

        var failure = Assert.ThrowsAny<XunitException>(() => typeof(AsyncVoidHolder).Assembly.AssertNoAsyncVoidMethods());
        Assert.Contains("'AsyncVoidHolder.FireAndForget' is an Async void method.", failure.Message);
    }

    [Fact]
    public void FindConcreteTypes_ReturnOrderedConcreteSubclasses()
    {
        var assembly = Assembly.GetExecutingAssembly();

        // Both expected lists are in name order, and abstract types are left out.
        Assert.Equal([typeof(Circle), typeof(Square)], AssemblyReflectionTestUtils.FindConcreteTypesDerivedFromBase(assembly, typeof(Shape)));
        Assert.Equal([typeof(AuditedOrderRepository), typeof(OrderRepository)], AssemblyReflectionTestUtils.FindConcreteTypesDerivedFromOpenGenericBase(assembly, typeof(Repository<>)));
        // Each finder rejects the other's kind of base: an open generic here, a plain class below.
        Assert.Throws<ArgumentException>(() => AssemblyReflectionTestUtils.FindConcreteTypesDerivedFromBase(assembly, typeof(Repository<>)));
        Assert.Throws<ArgumentException>(() => AssemblyReflectionTestUtils.FindConcreteTypesDerivedFromOpenGenericBase(assembly, typeof(Shape)));
    }
}

public class VendorNeutralAssertTests
{
    private static readonly Action Throwing = () => throw new InvalidOperationException("boom");

    [Fact]
    public async Task Assertions_PassOnMatchingValues()
    {
        VendorNeutralAssert.True(true, "because {0}", "reason");
        VendorNeutralAssert.False(false, "because");
        VendorNeutralAssert.Null(null!);
        VendorNeutralAssert.NotNull(new object());
        VendorNeutralAssert.Empty(string.Empty);
        VendorNeutralAssert.Empty(Array.Empty<int>());
        VendorNeutralAssert.NotEmpty("x");
        VendorNeutralAssert.NotEmpty(new[] { 1 });
        VendorNeutralAssert.Equal(3, 3);
        VendorNeutralAssert.Equal<int[]>([1, 2], [1, 2]);
        // The tests expect "5" to equal a boxed 5, while "6" against 5 or against null fails.
        VendorNeutralAssert.Equal("5", (object)5);
        // StringValues of "a" and "b" is expected to equal the comma-joined "a,b".
        VendorNeutralAssert.Equal("a,b", new StringValues(["a", "b"]));
        VendorNeutralAssert.NotEqual(1, 2);
        VendorNeutralAssert.Contains("ELL", "hello", StringComparison.OrdinalIgnoreCase);
        VendorNeutralAssert.Contains(2, [1, 2]);
        VendorNeutralAssert.Contains([1, 2], x => x > 1);
        // The dictionary overload returns the found value, here 1 for key a.
        Assert.Equal(1, VendorNeutralAssert.Contains("a", (IReadOnlyDictionary<string, int>)new Dictionary<string, int> { ["a"] = 1 }));
        VendorNeutralAssert.DoesNotContain("z", "hello");
        VendorNeutralAssert.DoesNotContain("Z", "hello", StringComparison.Ordinal);
        VendorNeutralAssert.DoesNotContain(3, [1, 2]);
        VendorNeutralAssert.DoesNotContain([1, 2], x => x > 2);
        VendorNeutralAssert.StartsWith("he", "hello");
        VendorNeutralAssert.EndsWith("lo", "hello");
        // Throws hands back the caught exception so its message can be checked.
        Assert.Equal("boom", VendorNeutralAssert.Throws<InvalidOperationException>(Throwing).Message);
        VendorNeutralAssert.Throws<InvalidOperationException>((Func<object>)(() => throw new InvalidOperationException()));
        VendorNeutralAssert.Throws<InvalidOperationException>((Delegate)Throwing);
        // ThrowsAny accepts a derived type and returns the exception as it was actually thrown.
        Assert.IsType<InvalidOperationException>(VendorNeutralAssert.ThrowsAny<Exception>(Throwing));
        await VendorNeutralAssert.ThrowsAsync<InvalidOperationException>(() => Task.FromException(new InvalidOperationException()));
        Assert.Equal(7, VendorNeutralAssert.Single([7]));
        // Collection needs exactly one inspector per element; one inspector for two items fails
        // below.
        VendorNeutralAssert.Collection([1, 2], x => Assert.Equal(1, x), x => Assert.Equal(2, x));
    }

    [Fact]
    public async Task Assertions_FailOnMismatch()
    {
        Action nothing = () => { };
        Action[] failing =
        [
            () => VendorNeutralAssert.True(false),
            () => VendorNeutralAssert.False(true),
            () => VendorNeutralAssert.Null(new object()),
            () => VendorNeutralAssert.Empty("x"),
            () => VendorNeutralAssert.NotEmpty(Array.Empty<int>()),
            () => VendorNeutralAssert.Equal(3, 4),
            () => VendorNeutralAssert.Equal<int[]>([1, 2], [2, 1]),
            () => VendorNeutralAssert.Equal("6", (object)5),
            () => VendorNeutralAssert.Equal("6", (object)null!),
            () => VendorNeutralAssert.NotEqual(1, 1),
            () => VendorNeutralAssert.Contains("z", "hello"),
            () => VendorNeutralAssert.Contains("ELL", "hello", StringComparison.Ordinal),
            () => VendorNeutralAssert.Contains(3, [1, 2]),
            () => VendorNeutralAssert.Contains([1, 2], x => x > 2),
            () => VendorNeutralAssert.Contains("b", (IDictionary<string, int>)new Dictionary<string, int> { ["a"] = 1 }),
            () => VendorNeutralAssert.DoesNotContain("ell", "hello"),
            () => VendorNeutralAssert.DoesNotContain(1, [1, 2]),
            () => VendorNeutralAssert.DoesNotContain([1, 2], x => x > 1),
            () => VendorNeutralAssert.StartsWith("lo", "hello"),
            () => VendorNeutralAssert.EndsWith("he", "hello"),
            () => VendorNeutralAssert.Throws<InvalidOperationException>(nothing),
            () => VendorNeutralAssert.Throws<ArgumentException>(Throwing),
            () => VendorNeutralAssert.Single([1, 2]),
            () => VendorNeutralAssert.Collection([1, 2], x => Assert.Equal(1, x)),
        ];

        Assert.All(failing, action => Assert.ThrowsAny<XunitException>(action));
        // With the Delegate overload a missing exception is expected to surface as
        // AssertionFailedException rather than an xUnit exception.
        Assert.Throws<AssertionFailedException>(() => VendorNeutralAssert.Throws<InvalidOperationException>((Delegate)nothing));
        await Assert.ThrowsAnyAsync<XunitException>(() => VendorNeutralAssert.ThrowsAsync<InvalidOperationException>(() => Task.CompletedTask));
    }
}
