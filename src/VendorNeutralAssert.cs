using System.Collections;
using AwesomeAssertions;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides vendor-neutral assertion helpers backed by AwesomeAssertions.
/// </summary>
public static class VendorNeutralAssert
{
    /// <summary>
    /// Asserts that a Boolean value is true.
    /// </summary>
    /// <param name="actual">The Boolean value to assert.</param>
    public static void True(bool actual) => actual.Should().BeTrue();

    /// <summary>
    /// Asserts that a conditional expression is true.
    /// </summary>
    /// <param name="actual">The condition to assert.</param>
    /// <param name="because">The reason why the condition should be true.</param>
    public static void True(bool actual, string because) => actual.Should().BeTrue(because ?? string.Empty);

    /// <summary>
    /// Asserts that a conditional expression is true.
    /// </summary>
    /// <param name="actual">The condition to assert.</param>
    /// <param name="because">The reason why the condition should be true.</param>
    /// <param name="becauseArgs">The optional arguments used to format <paramref name="because"/>.</param>
    public static void True(bool actual, string because, params object[] becauseArgs) => 
        actual.Should().BeTrue(because ?? string.Empty, becauseArgs);

    /// <summary>
    /// Asserts that a Boolean value is false.
    /// </summary>
    /// <param name="actual">The Boolean value to assert.</param>
    public static void False(bool actual) => actual.Should().BeFalse();

    /// <summary>
    /// Asserts that a conditional expression is false.
    /// </summary>
    /// <param name="actual">The condition to assert.</param>
    /// <param name="because">The reason why the condition should be false.</param>
    public static void False(bool actual, string because) => actual.Should().BeFalse(because ?? string.Empty);

    /// <summary>
    /// Asserts that a conditional expression is false.
    /// </summary>
    /// <param name="actual">The condition to assert.</param>
    /// <param name="because">The reason why the condition should be false.</param>
    /// <param name="becauseArgs">The optional arguments used to format <paramref name="because"/>.</param>
    public static void False(bool actual, string because, params object[] becauseArgs) => 
        actual.Should().BeFalse(because ?? string.Empty, becauseArgs);

    /// <summary>
    /// Asserts that an object is null.
    /// </summary>
    /// <param name="actual">The object to assert.</param>
    public static void Null(object actual) => actual.Should().BeNull();

    /// <summary>
    /// Asserts that an object is not null.
    /// </summary>
    /// <param name="actual">The object to assert.</param>
    public static void NotNull(object actual) => actual.Should().NotBeNull();

    /// <summary>
    /// Asserts that a string is empty.
    /// </summary>
    /// <param name="actual">The string to assert.</param>
    public static void Empty(string actual) => actual.Should().BeEmpty();

    /// <summary>
    /// Asserts that a collection is empty.
    /// </summary>
    /// <param name="actual">The collection to assert.</param>
    public static void Empty(IEnumerable actual) => actual.Cast<object>().Should().BeEmpty();

    /// <summary>
    /// Asserts that a string is not empty.
    /// </summary>
    /// <param name="actual">The string to assert.</param>
    public static void NotEmpty(string actual) => actual.Should().NotBeEmpty();

    /// <summary>
    /// Asserts that a collection is not empty.
    /// </summary>
    /// <param name="actual">The collection to assert.</param>
    public static void NotEmpty(IEnumerable actual) => actual.Cast<object>().Should().NotBeEmpty();

    /// <summary>
    /// Asserts that two values are equal.
    /// </summary>
    /// <typeparam name="T">The type of values being compared.</typeparam>
    /// <param name="expected">The expected value.</param>
    /// <param name="actual">The actual value.</param>
    public static void Equal<T>(T expected, T actual)
    {
        if (expected is string || actual is string)
        {
            actual.Should().Be(expected);
        }
        else if (expected is IEnumerable expectedCollection && actual is IEnumerable actualCollection)
        {
            actualCollection.Cast<object>().Should().Equal(expectedCollection.Cast<object>());
        }
        else
        {
            actual.Should().Be(expected);
        }
    }

    /// <summary>
    /// Asserts that a string value is equal to another value converted to a string.
    /// </summary>
    /// <param name="expected">The expected string value.</param>
    /// <param name="actual">The actual value to convert to string.</param>
    public static void Equal(string expected, object actual)
    {
        if (actual is null)
        {
            actual.Should().Be(expected);
            return;
        }

        actual.ToString().Should().Be(expected);
    }

    /// <summary>
    /// Asserts that a string value is equal to the string representation of string values.
    /// </summary>
    /// <param name="expected">The expected string value.</param>
    /// <param name="actual">The actual string values.</param>
    public static void Equal(string expected, Microsoft.Extensions.Primitives.StringValues actual) => 
        actual.ToString().Should().Be(expected);

    /// <summary>
    /// Asserts that two values are not equal.
    /// </summary>
    /// <typeparam name="T">The type of values being compared.</typeparam>
    /// <param name="unexpected">The unexpected value.</param>
    /// <param name="actual">The actual value.</param>
    public static void NotEqual<T>(T unexpected, T actual) => actual.Should().NotBe(unexpected);

    /// <summary>
    /// Asserts that a string contains the specified substring.
    /// </summary>
    /// <param name="expectedSubstring">The substring expected to be found.</param>
    /// <param name="actualString">The actual string being tested.</param>
    public static void Contains(string expectedSubstring, string actualString) => 
        actualString.Should().Contain(expectedSubstring);

    /// <summary>
    /// Asserts that a string contains the specified substring with comparison.
    /// </summary>
    /// <param name="expectedSubstring">The substring expected to be found.</param>
    /// <param name="actualString">The actual string being tested.</param>
    /// <param name="comparison">The comparison type to use.</param>
    public static void Contains(string expectedSubstring, string actualString, StringComparison comparison)
    {
        actualString.IndexOf(expectedSubstring, comparison).Should().BeGreaterThanOrEqualTo(0);
    }

    /// <summary>
    /// Asserts that a collection contains the specified item.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="expected">The expected item.</param>
    /// <param name="collection">The collection to search.</param>
    public static void Contains<T>(T expected, IEnumerable<T> collection) => collection.Should().Contain(expected);

    /// <summary>
    /// Asserts that any item in a collection passes a filter.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The collection to search.</param>
    /// <param name="filter">The function to evaluate each item.</param>
    public static void Contains<T>(IEnumerable<T> collection, Func<T, bool> filter)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(filter);

        collection.Any(filter).Should().BeTrue();
    }

    /// <summary>
    /// Asserts that a read-only dictionary contains the specified key and returns its value.
    /// </summary>
    /// <typeparam name="TKey">The type of keys in the dictionary.</typeparam>
    /// <typeparam name="TValue">The type of values in the dictionary.</typeparam>
    /// <param name="expectedKey">The key expected to be present.</param>
    /// <param name="dictionary">The read-only dictionary to search.</param>
    /// <returns>The value associated with the specified key.</returns>
    public static TValue Contains<TKey, TValue>(TKey expectedKey, IReadOnlyDictionary<TKey, TValue> dictionary)
    {
        ArgumentNullException.ThrowIfNull(dictionary);

        dictionary.Should().ContainKey(expectedKey);

        return dictionary[expectedKey];
    }

    /// <summary>
    /// Asserts that a dictionary contains the specified key and returns its value.
    /// </summary>
    /// <typeparam name="TKey">The type of keys in the dictionary.</typeparam>
    /// <typeparam name="TValue">The type of values in the dictionary.</typeparam>
    /// <param name="expectedKey">The key expected to be present.</param>
    /// <param name="dictionary">The dictionary to search.</param>
    /// <returns>The value associated with the specified key.</returns>
    public static TValue Contains<TKey, TValue>(TKey expectedKey, IDictionary<TKey, TValue> dictionary)
    {
        ArgumentNullException.ThrowIfNull(dictionary);

        dictionary.Should().ContainKey(expectedKey);

        return dictionary[expectedKey];
    }

    /// <summary>
    /// Asserts that a string does not contain the specified substring.
    /// </summary>
    /// <param name="unexpectedSubstring">The substring that should not be found.</param>
    /// <param name="actualString">The actual string being tested.</param>
    public static void DoesNotContain(string unexpectedSubstring, string actualString) => 
        actualString.Should().NotContain(unexpectedSubstring);

    /// <summary>
    /// Asserts that a string does not contain the specified substring with comparison.
    /// </summary>
    /// <param name="unexpectedSubstring">The substring that should not be found.</param>
    /// <param name="actualString">The actual string being tested.</param>
    /// <param name="comparison">The comparison type to use.</param>
    public static void DoesNotContain(string unexpectedSubstring, string actualString, StringComparison comparison)
    {
        actualString.IndexOf(unexpectedSubstring, comparison).Should().BeLessThan(0);
    }

    /// <summary>
    /// Asserts that a collection does not contain the specified item.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="unexpected">The item that should not be in the collection.</param>
    /// <param name="collection">The collection to search.</param>
    public static void DoesNotContain<T>(T unexpected, IEnumerable<T> collection) => collection.Should().NotContain(unexpected);

    /// <summary>
    /// Asserts that no item in a collection passes a filter.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The collection to search.</param>
    /// <param name="filter">The function to evaluate each item.</param>
    public static void DoesNotContain<T>(IEnumerable<T> collection, Func<T, bool> filter)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(filter);

        collection.Any(filter).Should().BeFalse();
    }

    /// <summary>
    /// Asserts that a string starts with the specified substring.
    /// </summary>
    /// <param name="expectedStart">The expected starting substring.</param>
    /// <param name="actualString">The actual string being tested.</param>
    public static void StartsWith(string expectedStart, string actualString) => 
        actualString.Should().StartWith(expectedStart);

    /// <summary>
    /// Asserts that a string ends with the specified substring.
    /// </summary>
    /// <param name="expectedEnd">The expected ending substring.</param>
    /// <param name="actualString">The actual string being tested.</param>
    public static void EndsWith(string expectedEnd, string actualString) => 
        actualString.Should().EndWith(expectedEnd);

    /// <summary>
    /// Asserts that the specified action throws an exception of the specified type.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The action expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException Throws<TException>(Action testCode) where TException : Exception
    {
        return testCode.Should().Throw<TException>().Which;
    }

    /// <summary>
    /// Asserts that the specified function throws an exception of the specified type.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The function expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException Throws<TException>(Func<object> testCode) where TException : Exception
    {
        Action wrappedAction = () => { _ = testCode(); };
        return wrappedAction.Should().Throw<TException>().Which;
    }

    /// <summary>
    /// Asserts that the specified delegate throws an exception of the specified type.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The delegate expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException Throws<TException>(Delegate testCode) where TException : Exception
    {
        ArgumentNullException.ThrowIfNull(testCode);

        try
        {
            _ = testCode.DynamicInvoke();
            throw new AwesomeAssertions.Execution.AssertionFailedException(
                $"Expected exception of type {typeof(TException).Name} but no exception was thrown.");
        }
        catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException is TException matched)
        {
            return matched;
        }
    }

    /// <summary>
    /// Alias for <see cref="Throws{TException}(Action)"/>.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The action expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException ThrowsAny<TException>(Action testCode) where TException : Exception
    {
        return testCode.Should().Throw<TException>().Which;
    }

    /// <summary>
    /// Alias for <see cref="Throws{TException}(Func{object})"/>.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The function expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException ThrowsAny<TException>(Func<object> testCode) where TException : Exception
    {
        Action wrappedAction = () => { _ = testCode(); };
        return wrappedAction.Should().Throw<TException>().Which;
    }

    /// <summary>
    /// Alias for <see cref="Throws{TException}(Delegate)"/>.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The delegate expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static TException ThrowsAny<TException>(Delegate testCode) where TException : Exception
    {
        return Throws<TException>(testCode);
    }

    /// <summary>
    /// Asserts that the specified asynchronous method throws an exception of the specified type.
    /// </summary>
    /// <typeparam name="TException">The type of exception expected to be thrown.</typeparam>
    /// <param name="testCode">The asynchronous method expected to throw.</param>
    /// <returns>The thrown exception.</returns>
    public static async Task<TException> ThrowsAsync<TException>(Func<Task> testCode) where TException : Exception
    {
        var assertion = await testCode.Should().ThrowAsync<TException>().ConfigureAwait(false);
        return assertion.Which;
    }

    /// <summary>
    /// Asserts that the collection contains a single item.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The collection instance.</param>
    /// <returns>The single item in the collection.</returns>
    public static T Single<T>(IEnumerable<T> collection)
    {
        var constraint = collection.Should().ContainSingle();
        return constraint.Subject;
    }

    /// <summary>
    /// Asserts that the items in the collection pass the respective inspectors.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The collection containing the items.</param>
    /// <param name="inspectors">The collection of inspectors used to inspect each item.</param>
    public static void Collection<T>(IEnumerable<T> collection, params Action<T>[] inspectors)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(inspectors);

        var items = collection.ToList();
        items.Should().HaveCount(inspectors.Length);

        for (var index = 0; index < inspectors.Length; index++)
        {
            var inspector = inspectors[index];
            ArgumentNullException.ThrowIfNull(inspector);
            inspector(items[index]);
        }
    }
}
