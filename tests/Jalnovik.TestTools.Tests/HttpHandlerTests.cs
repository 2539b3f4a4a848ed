/*
 * Exercises the HTTP test handlers by making each one the message handler of an HttpClient and
 * checking what a plain GET returns. The mock handlers produce preset responses. The assertion
 * handlers are DelegatingHandlers that the Client helper places in front of a mock; they fail the
 * call with an xUnit exception when the response does not match. The scenario handlers change
 * their answer from call to call, so each test builds a fresh client and sends its requests in a
 * fixed order. Every request passes the test's cancellation token.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;

namespace Jalnovik.TestTools.Tests;

public class MockResponseHandlerTests
{
    /// <summary>
    /// Read from the current xUnit test context on each access, so a call made while the runner
    /// aborts the test is cancelled.
    /// </summary>
    private static CancellationToken Token => TestContext.Current.CancellationToken;

    [Fact]
    public async Task MockResponseHandler_ReturnsConfiguredResponses()
    {
        // The handler built from a ready message must hand back that same instance, which
        // Assert.Same checks below.
        var expected = new HttpResponseMessage(HttpStatusCode.Conflict);
        using var fixedClient = new HttpClient(new MockResponseHandler(expected));
        // The anonymous object is serialized with its property name kept as written, which gives
        // the exact JSON string asserted below.
        using var jsonClient = new HttpClient(new MockResponseHandler(new { Name = "Ada" }, HttpStatusCode.Created));
        using var stringClient = new HttpClient(new MockResponseHandler(HttpStatusCode.BadRequest, "<error/>", "application/xml"));
        // With no arguments the handler answers 200 OK, which the last-but-one assertion checks.
        using var defaultClient = new HttpClient(new MockResponseHandler());
        using var statusClient = new HttpClient(new MockResponseStatusHandler(HttpStatusCode.NoContent));
        var uri = new Uri("http://localhost/");

        Assert.Same(expected, await fixedClient.GetAsync(uri, Token));
        var json = await jsonClient.GetAsync(uri, Token);
        Assert.Equal(HttpStatusCode.Created, json.StatusCode);
        Assert.Equal("""{"Name":"Ada"}""", await json.Content.ReadAsStringAsync(Token));
        var text = await stringClient.GetAsync(uri, Token);
        Assert.Equal(HttpStatusCode.BadRequest, text.StatusCode);
        Assert.Equal("application/xml", text.Content.Headers.ContentType!.MediaType);
        Assert.Equal("<error/>", await text.Content.ReadAsStringAsync(Token));
        Assert.Equal(HttpStatusCode.OK, (await defaultClient.GetAsync(uri, Token)).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await statusClient.GetAsync(uri, Token)).StatusCode);
    }
}

public class MockResponseScenarioTests
{
    private static CancellationToken Token => TestContext.Current.CancellationToken;

    [Fact]
    public async Task CircuitBreakerHandler_FailsThresholdTimesThenSucceeds()
    {
        // With threshold 2 the first two calls get 408 RequestTimeout and the third gets 200, so
        // the number of failures equals the constructor argument.
        using var client = new HttpClient(new MockResponseScenarioCircuitBreakerHandler(2));
        var uri = new Uri("http://localhost/");

        // The awaits in the collection expression run one after another, left to right, so the
        // array order matches the call order.
        HttpStatusCode[] statuses = [(await client.GetAsync(uri, Token)).StatusCode, (await client.GetAsync(uri, Token)).StatusCode, (await client.GetAsync(uri, Token)).StatusCode];

        Assert.Equal([HttpStatusCode.RequestTimeout, HttpStatusCode.RequestTimeout, HttpStatusCode.OK], statuses);
    }

    [Fact]
    public async Task ResilienceHandler_ThrottlesThenSucceedsAfterDelay()
    {
        // Two throttled 429 responses come first, then a success that is delayed by about 30 ms.
        using var client = new HttpClient(new MockResponseScenarioResilienceHandler(2, TimeSpan.FromMilliseconds(30)));
        var uri = new Uri("http://localhost/");

        Assert.Equal(HttpStatusCode.TooManyRequests, (await client.GetAsync(uri, Token)).StatusCode);
        Assert.Equal(HttpStatusCode.TooManyRequests, (await client.GetAsync(uri, Token)).StatusCode);
        // The stopwatch starts just before the third call, so it measures only the delayed
        // success; the 25 ms bound allows for timer granularity below the configured 30.
        var stopwatch = Stopwatch.StartNew();
        var success = await client.GetAsync(uri, Token);

        Assert.True(stopwatch.ElapsedMilliseconds >= 25);
        Assert.Equal(HttpStatusCode.OK, success.StatusCode);
        // After two throttled calls, the success body counts 3 calls.
        Assert.Equal("Success after 3 retries", await success.Content.ReadAsStringAsync(Token));
    }

    [Fact]
    public async Task HedgingHandler_DelaysBadAndFirstRequestsOnly()
    {
        // The 300 ms delay is expected on the /bad path and on the first /other request; the 290
        // bounds below allow 10 ms of slack.
        using var client = new HttpClient(new MockResponseScenarioHedgingHandler(TimeSpan.FromMilliseconds(300)));

        // Times one GET, including reading the body, and returns the status, the body and the
        // elapsed milliseconds.
        async Task<(HttpStatusCode Status, string Body, long Ms)> Get(string url)
        {
            var stopwatch = Stopwatch.StartNew();
            var response = await client.GetAsync(new Uri(url), Token);
            return (response.StatusCode, await response.Content.ReadAsStringAsync(Token), stopwatch.ElapsedMilliseconds);
        }

        // Order matters: the two /other calls differ only in position, and the first one is
        // delayed while the second returns quickly.
        var bad = await Get("http://localhost/bad");
        var good = await Get("http://localhost/good");
        var first = await Get("http://localhost/other");
        var second = await Get("http://localhost/other");

        Assert.Equal((HttpStatusCode.InternalServerError, "Bad response"), (bad.Status, bad.Body));
        Assert.True(bad.Ms >= 290);
        Assert.Equal((HttpStatusCode.OK, "Good response"), (good.Status, good.Body));
        Assert.Equal("Delayed first request response", first.Body);
        Assert.True(first.Ms >= 290);
        // The expected text must match the handler's body character for character.
        Assert.Equal("Subsequence request response", second.Body);
        Assert.True(second.Ms < 290 && good.Ms < 290);
    }
}

public class AssertResponseHandlerTests
{
    private static CancellationToken Token => TestContext.Current.CancellationToken;

    /// <summary>
    /// The inner handler must be set before the HttpClient sends anything, because a
    /// DelegatingHandler without one throws on its first send.
    /// </summary>
    private static HttpClient Client(DelegatingHandler assertion, HttpMessageHandler inner)
    {
        assertion.InnerHandler = inner;
        return new HttpClient(assertion);
    }

    /// <summary>
    /// A record, so Assert.Equal compares deserialized values by content and a with-expression can
    /// derive a changed copy.
    /// </summary>
    public sealed record Person(string Name);

    [Fact]
    public async Task AssertResponseContentHandler_AssertsDeserializedContent()
    {
        Person? seen = null;
        // The callback stores the deserialized object, so the test can check what the handler
        // passed to it.
        using var client = Client(new AssertResponseContentHandler<Person>(p => { seen = p; return Task.CompletedTask; }), new MockResponseHandler(new Person("Ada")));
        // The callback's own assertion fails on the mocked name, and that XunitException must
        // surface from GetAsync.
        using var failing = Client(new AssertResponseContentHandler<Person>(p => { Assert.Equal("Bob", p.Name); return Task.CompletedTask; }), new MockResponseHandler(new Person("Ada")));
        // Here the content is JsonContent built in advance rather than a value given to the mock;
        // the name suffix shows that this callback ran.
        using var streamed = Client(new AssertResponseContentHandler<Person>(p => { seen = p with { Name = p.Name + " streamed" }; return Task.CompletedTask; }), new MockResponseHandler(new HttpResponseMessage { Content = JsonContent.Create(new Person("Ada")) }));

        await client.GetAsync(new Uri("http://localhost/"), Token);

        Assert.Equal(new Person("Ada"), seen);
        await streamed.GetAsync(new Uri("http://localhost/"), Token);
        Assert.Equal(new Person("Ada streamed"), seen);
        // ThrowsAnyAsync accepts any subtype of XunitException, so the exact assertion exception
        // type does not matter.
        await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => failing.GetAsync(new Uri("http://localhost/"), Token));
    }

    [Fact]
    public async Task AssertResponseContentHandler_FailsOnEmptyContentUnlessAllowed()
    {
        var called = false;
        // With no argument the status handler's response has no JSON body. The strict client
        // throws, the flag lets the lenient one pass, and the callback runs in neither case.
        using var strict = Client(new AssertResponseContentHandler<Person>(_ => { called = true; return Task.CompletedTask; }), new MockResponseStatusHandler());
        using var lenient = Client(new AssertResponseContentHandler<Person>(_ => { called = true; return Task.CompletedTask; }, allowNullOrEmptyResponse: true), new MockResponseStatusHandler());

        var failure = await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => strict.GetAsync(new Uri("http://localhost/"), Token));
        var response = await lenient.GetAsync(new Uri("http://localhost/"), Token);

        Assert.Contains("response content was expected to contain JSON content", failure.Message);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.False(called);
    }

    [Fact]
    public async Task AssertResponseHttpHeaderHandler_RequiresHeaderWithValue()
    {
        HttpResponseMessage Response()
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            // The header carries two values, and the check passes when the expected value is one
            // of them, here the second.
            response.Headers.Add("X-Trace", ["a", "b"]);
            return response;
        }
        using var present = Client(new AssertResponseHttpHeaderHandler(new Dictionary<string, string> { ["X-Trace"] = "b" }), new MockResponseHandler(Response()));
        using var wrongValue = Client(new AssertResponseHttpHeaderHandler(new Dictionary<string, string> { ["X-Trace"] = "c" }), new MockResponseHandler(Response()));
        // The failure for a missing header names that header in its message.
        using var missing = Client(new AssertResponseHttpHeaderHandler(new Dictionary<string, string> { ["X-Other"] = "a" }), new MockResponseHandler(Response()));

        await present.GetAsync(new Uri("http://localhost/"), Token);

        await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => wrongValue.GetAsync(new Uri("http://localhost/"), Token));
        var failure = await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => missing.GetAsync(new Uri("http://localhost/"), Token));
        Assert.Contains("X-Other", failure.Message);
    }

    [Fact]
    public async Task AssertResponseHttpStatusCodeHandler_AcceptsAnySuccessForOkAndExactCodeOtherwise()
    {
        // Without an argument, 201 Created still passes. With NotFound given, 404 passes and 400
        // fails.
        using var created = Client(new AssertResponseHttpStatusCodeHandler(), new MockResponseStatusHandler(HttpStatusCode.Created));
        using var notFound = Client(new AssertResponseHttpStatusCodeHandler(), new MockResponseHandler(HttpStatusCode.NotFound, "no such order", "text/plain"));
        using var exact = Client(new AssertResponseHttpStatusCodeHandler(HttpStatusCode.NotFound), new MockResponseStatusHandler(HttpStatusCode.NotFound));
        using var otherCode = Client(new AssertResponseHttpStatusCodeHandler(HttpStatusCode.NotFound), new MockResponseStatusHandler(HttpStatusCode.BadRequest));
        var uri = new Uri("http://localhost/");

        await created.GetAsync(uri, Token);
        await exact.GetAsync(uri, Token);

        // The failure message carries both the actual status name and the response body text.
        var failure = await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => notFound.GetAsync(uri, Token));
        Assert.Contains("NotFound", failure.Message);
        Assert.Contains("no such order", failure.Message);
        await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => otherCode.GetAsync(uri, Token));
    }
}
