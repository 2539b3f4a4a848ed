using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Time.Testing;

namespace Jalnovik.TestTools;

/// <summary>
/// Unit testing base class for common fixtures and setups, with one fixture per test class
/// </summary>
public abstract class UnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper) : FixtureUnitTestBase(fixture, testOutputHelper), IClassFixture<UnitTestFixture>
{ }

/// <summary>
/// Unit testing base class for common fixtures and setups; the fixture comes from the test class
/// or, for the shared-state bases, from the collection, since xunit prefers a class fixture
/// </summary>
public abstract class FixtureUnitTestBase : IAsyncLifetime, IAsyncDisposable
{
  private readonly AsyncServiceScope serviceScope;
  private readonly TestLogScope testLogScope;
  private readonly IDisposable testOutputBindingScope;

  /// <summary>
  /// Service Provider
  /// </summary>
  protected IServiceProvider ServiceProvider { get; private set; }

  /// <summary>
  /// Logger
  /// </summary>
  protected ILogger Logger { get; private set; }

  /// <summary>
  /// Logger Factory
  /// </summary>
  protected ILoggerFactory LoggerFactory { get; private set; }

  /// <summary>
  /// Test Time Provider
  /// </summary>
  protected FakeTimeProvider TestTimeProvider { get; set; } = new FakeTimeProvider();

  /// <summary>
  /// Cancellation Token for test
  /// </summary>
  protected static CancellationToken TestCancellationToken => TestContext.Current.CancellationToken;

  /// <summary>
  /// Unit testing base class for common fixtures and setups
  /// </summary>
  protected FixtureUnitTestBase(UnitTestFixture fixture, ITestOutputHelper testOutputHelper)
  {
    ArgumentNullException.ThrowIfNull(fixture, nameof(fixture));
    ArgumentNullException.ThrowIfNull(testOutputHelper, nameof(testOutputHelper));

    this.testOutputBindingScope = TestOutputBinding.BeginScope(testOutputHelper);
    this.testLogScope = TestLoggerSetup.BeginTestScope(this.GetType());
    this.serviceScope = fixture.ServiceProvider.CreateAsyncScope();
    this.ServiceProvider = this.serviceScope.ServiceProvider;
    this.LoggerFactory = this.ServiceProvider.GetRequiredService<ILoggerFactory>();
    this.Logger = this.LoggerFactory.CreateLogger(this.GetType());
  }

  public ValueTask InitializeAsync() => ValueTask.CompletedTask;

  public async ValueTask DisposeAsync()
  {
    await this.serviceScope.DisposeAsync().ConfigureAwait(false);
    this.testLogScope.Dispose();
    this.testOutputBindingScope.Dispose();
    GC.SuppressFinalize(this);
  }
}
