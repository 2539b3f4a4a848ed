/*
 * Exercises the ASP.NET Core helpers against in-memory apps. TestApp builds and starts a
 * WebApplication on a TestServer, optionally with MVC controllers, slugified attribute routes and
 * API versioning, and each test then sends requests through the server's client. The controllers
 * here exist only as routing targets, each shaped to produce one kind of URL: conventional,
 * slugified attribute, versioned or absolute. The tests check that the middleware throws the right
 * exception, that a handler built over the TestServer runs added handlers first, and that
 * generated endpoint URLs are ones the app actually serves.
 */
using System.Net;
using Jalnovik.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;

namespace Jalnovik.TestTools.Tests;

/// <summary>
/// A small ASP.NET Core app on a TestServer, as a test author sets one up.
/// </summary>
internal static class TestApp
{
    /// <summary>
    /// Callers dispose the returned app; configure runs after Build and before StartAsync, so
    /// middleware and endpoints are registered before the server starts.
    /// </summary>
    public static async Task<WebApplication> StartAsync(Action<WebApplication> configure, bool withControllers = false)
    {
        var builder = WebApplication.CreateBuilder();
        // Swaps Kestrel for the in-memory server, so requests only work through GetTestClient or
        // GetTestServer.
        builder.WebHost.UseTestServer();
        if (withControllers)
        {
            // The route convention applies to attribute routes only, so [controller] in
            // SalesOrderController becomes sales-order while the conventional route keeps
            // Conventional; AddApplicationPart makes this assembly's controllers discoverable.
            builder.Services
                .AddControllers(options => options.Conventions.Add(new RouteTokenTransformerConvention(new SlugifyParameterTransformer())))
                .AddApplicationPart(typeof(TestApp).Assembly);
            builder.Services.AddApiVersioning(options => options.AssumeDefaultVersionWhenUnspecified = true);
        }
        var app = builder.Build();
        configure(app);
        await app.StartAsync(TestContext.Current.CancellationToken);
        return app;
    }

    private sealed class SlugifyParameterTransformer : IOutboundParameterTransformer
    {
        /// <summary>
        /// Null stays null, leaving the route value unset; otherwise SalesOrder becomes sales-order
        /// and GetOrderLines becomes get-order-lines.
        /// </summary>
        public string? TransformOutbound(object? value) => value is null ? null : SlugUtils.Slugify(value.ToString()!);
    }
}

/// <summary>
/// Has no route attribute, so it is reached only through the conventional route mapped in
/// TestApiUtilsTests.
/// </summary>
public class ConventionalController : ControllerBase
{
    public string Details(int id) => $"details {id}";
}

[ApiController]
[Route("api/[controller]")]
public class SalesOrderController : ControllerBase
{
    [HttpGet("[action]")]
    public string GetOrderLines() => "order lines";

    /// <summary>
    /// A leading slash makes the template ignore the controller's api/[controller] prefix.
    /// </summary>
    [HttpGet("/odata/SalesOrders")]
    public string ODataOrders() => "odata orders";
}

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/[controller]")]
public class WeatherForecastController : ControllerBase
{
    /// <summary>
    /// city fills the route segment; days has no placeholder, so link generation puts it in the
    /// query string.
    /// </summary>
    [HttpGet("{city}")]
    public string Get(string city, int days) => $"{city} for {days} days";

    /// <summary>
    /// ~/ also drops the class prefix, yet the version token is still filled, giving
    /// /forecasts/v1/today.
    /// </summary>
    [HttpGet("~/forecasts/v{version:apiVersion}/today")]
    public string Today() => "today";
}

public class ThrowExceptionMiddlewareTests
{
    [Fact]
    public async Task UseThrowException_ThrowsDefaultOrCustomException()
    {
        await using var defaultApp = await TestApp.StartAsync(app => app.UseThrowException());
        await using var customApp = await TestApp.StartAsync(app => app.UseThrowException(new MockCustomException("custom")));

        // The TestServer client rethrows the exception the middleware throws, so the test catches
        // it from GetAsync itself.
        var thrown = await Assert.ThrowsAsync<ApplicationException>(() => defaultApp.GetTestClient().GetAsync(new Uri("/", UriKind.Relative), TestContext.Current.CancellationToken));
        Assert.Equal("Short-circuited by middleware.", thrown.Message);
        await Assert.ThrowsAsync<MockCustomException>(() => customApp.GetTestClient().GetAsync(new Uri("/", UriKind.Relative), TestContext.Current.CancellationToken));
    }

    [Fact]
    public async Task UseThrowExceptionWhen_ThrowsOnlyForMatchingRequests()
    {
        await using var app = await TestApp.StartAsync(app =>
        {
            // StartsWithSegments matches whole segments: /fail and /fail/x throw, while /failure
            // and /ok fall through to the terminal app.Run.
            app.UseThrowExceptionWhen(context => context.Request.Path.StartsWithSegments("/fail"));
            app.Run(context => context.Response.WriteAsync("passed"));
        });
        var client = app.GetTestClient();

        Assert.Equal("passed", await client.GetStringAsync(new Uri("/ok", UriKind.Relative), TestContext.Current.CancellationToken));
        await Assert.ThrowsAsync<ApplicationException>(() => client.GetAsync(new Uri("/fail", UriKind.Relative), TestContext.Current.CancellationToken));
    }
}

public class TestServerHttpMessageHandlerBuilderTests
{
    [Fact]
    public async Task Build_RunsAdditionalHandlersBeforeTheServer()
    {
        await using var app = await TestApp.StartAsync(app => app.Run(context => context.Response.WriteAsync($"seen {context.Request.Headers["X-Added"]}")));
        // AddHeaderHandler runs ahead of the server, so the header it adds reaches the app and
        // comes back in the body.
        var builder = new TestServerHttpMessageHandlerBuilder(app.GetTestServer(), app.Services, [new AddHeaderHandler()]) { Name = "test" };
        using var client = new HttpClient(builder.Build()) { BaseAddress = new Uri("http://localhost/") };

        Assert.Equal("seen yes", await client.GetStringAsync(new Uri("/", UriKind.Relative), TestContext.Current.CancellationToken));
        Assert.Throws<ArgumentNullException>(() => builder.Name = null!);
        // With no primary handler Build has nothing to send to, and the test expects
        // InvalidOperationException.
        builder.PrimaryHandler = null;
        Assert.Throws<InvalidOperationException>(() => builder.Build());
    }

    private sealed class AddHeaderHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Add("X-Added", "yes");
            return base.SendAsync(request, cancellationToken);
        }
    }
}

public class TestApiUtilsTests
{
    private static async Task<WebApplication> StartAppAsync() => await TestApp.StartAsync(app =>
    {
        app.MapControllerRoute("default", "{controller}/{action}/{id?}");
        app.MapControllers();
        // WithName gives the minimal endpoint the name that GetMinimalApiEndpoint looks it up by.
        app.MapGet("/minimal/items/{id}", (int id) => $"item {id}").WithName("GetItem");
        app.MapGet("/minimal/v{version}/items", (string version) => $"items v{version}").WithName("GetVersionedItems");
    }, withControllers: true);

    [Fact]
    public async Task GetControllerActionEndpoint_GivesUrlsTheAppServes()
    {
        await using var app = await StartAppAsync();
        var links = app.Services.GetRequiredService<LinkGenerator>();
        var client = app.GetTestClient();
        var token = TestContext.Current.CancellationToken;

        var conventional = TestApiUtils.GetControllerActionEndpoint<ConventionalController>(links, "Details", new { id = 7 });
        var slugified = TestApiUtils.GetControllerActionEndpoint<SalesOrderController>(links, nameof(SalesOrderController.GetOrderLines));
        var versioned = TestApiUtils.GetControllerActionEndpoint<WeatherForecastController>(links, "Get", new { city = "oslo", days = 3 }, apiVersion: "1.0");
        var odata = TestApiUtils.GetControllerActionEndpoint<SalesOrderController>(links, nameof(SalesOrderController.ODataOrders));
        var absolute = TestApiUtils.GetControllerActionEndpoint<WeatherForecastController>(links, nameof(WeatherForecastController.Today), apiVersion: "1.0");

        Assert.Equal("/Conventional/Details/7", conventional.ToString());
        Assert.Equal("details 7", await client.GetStringAsync(conventional, token));
        Assert.Equal("/api/sales-order/get-order-lines", slugified.ToString());
        Assert.Equal("order lines", await client.GetStringAsync(slugified, token));
        // Worked example: version 1.0 fills v{version:apiVersion} as v1, city fills {city}, and
        // days, having no placeholder, becomes ?days=3.
        Assert.Equal("/api/v1/weather-forecast/oslo?days=3", versioned.ToString());
        Assert.Equal("oslo for 3 days", await client.GetStringAsync(versioned, token));
        Assert.Equal("/odata/SalesOrders", odata.ToString());
        Assert.Equal("odata orders", await client.GetStringAsync(odata, token));
        Assert.Equal("/forecasts/v1/today", absolute.ToString());
        Assert.Equal("today", await client.GetStringAsync(absolute, token));
    }

    [Fact]
    public async Task GetMinimalApiEndpoint_GivesNamedEndpointUrls()
    {
        await using var app = await StartAppAsync();
        var links = app.Services.GetRequiredService<LinkGenerator>();
        var client = app.GetTestClient();

        var item = TestApiUtils.GetMinimalApiEndpoint(links, "GetItem", new { id = 3 });
        // The apiVersion argument fills the {version} placeholder, producing /minimal/v2/items.
        var versioned = TestApiUtils.GetMinimalApiEndpoint(links, "GetVersionedItems", apiVersion: "2");

        Assert.Equal("item 3", await client.GetStringAsync(item, TestContext.Current.CancellationToken));
        Assert.Equal("items v2", await client.GetStringAsync(versioned, TestContext.Current.CancellationToken));
    }

    [Fact]
    public async Task Endpoints_RejectBlankNamesAndUnknownRoutes()
    {
        // An app with no endpoints makes every lookup fail: blank names give ArgumentException,
        // names with no route give InvalidOperationException.
        await using var app = await TestApp.StartAsync(_ => { });
        var links = app.Services.GetRequiredService<LinkGenerator>();

        Assert.Throws<ArgumentException>(() => TestApiUtils.GetControllerActionEndpoint<SalesOrderController>(links, " "));
        Assert.Throws<ArgumentException>(() => TestApiUtils.GetMinimalApiEndpoint(links, ""));
        Assert.Throws<InvalidOperationException>(() => TestApiUtils.GetControllerActionEndpoint<ConventionalController>(links, "Details"));
        Assert.Throws<InvalidOperationException>(() => TestApiUtils.GetMinimalApiEndpoint(links, "GetItem"));
    }
}
