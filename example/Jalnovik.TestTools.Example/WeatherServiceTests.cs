/*
 * Tests a small weather API client without a network: each test wraps a mock handler in a
 * status-code-checking handler, gives the resulting HttpClient to WeatherService, and checks
 * either the forecasts returned or that the call fails the test.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.Extensions.Logging;

namespace Jalnovik.TestTools.Example;

/// <summary>
/// The code under test: a client of a weather API.
/// </summary>
public class WeatherService(HttpClient httpClient)
{
    public async Task<IReadOnlyList<MockWeatherForecast>> GetForecastsAsync(CancellationToken cancellationToken) =>
        await httpClient.GetFromJsonAsync<List<MockWeatherForecast>>(new Uri("forecasts", UriKind.Relative), cancellationToken) ?? [];
}

public class WeatherServiceTests(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : UnitTestBase(fixture, testOutputHelper)
{
    private static HttpClient CreateClient(HttpMessageHandler mockHandler) =>
        new(new AssertResponseHttpStatusCodeHandler { InnerHandler = mockHandler }) { BaseAddress = new Uri("http://weather.test/") };

    [Fact]
    public async Task GetForecasts_ReturnsWhatTheApiSends()
    {
        var forecasts = BogusFakerUtils.FakeMockWeatherForecast("en", 3);
        using var client = CreateClient(new MockResponseHandler(forecasts));

        var result = await new WeatherService(client).GetForecastsAsync(TestCancellationToken);

        Logger.LogInformation("Received {Count} forecasts", result.Count);
        Assert.Equal(forecasts.Select(f => f.WeatherForecastId), result.Select(f => f.WeatherForecastId));
    }

    [Fact]
    public async Task GetForecasts_FailsTheTestWhenTheApiFails()
    {
        using var client = CreateClient(new MockResponseStatusHandler(HttpStatusCode.ServiceUnavailable));

        // A 503 from the mock is expected to surface as an xUnit failure, not as a result.
        await Assert.ThrowsAnyAsync<Xunit.Sdk.XunitException>(() => new WeatherService(client).GetForecastsAsync(TestCancellationToken));
    }
}
