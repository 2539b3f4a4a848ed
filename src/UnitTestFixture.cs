/*
 * Shared test fixture that registers test logging in its service collection at construction and
 * builds the provider in InitializeAsync, so extra services must be registered before that call.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Jalnovik.TestTools;

public class UnitTestFixture : IAsyncLifetime, IAsyncDisposable
{
  public IServiceCollection Services { get; private set; }

  public ServiceProvider ServiceProvider { get; private set; } = default!;

  public UnitTestFixture()
  {
    this.Services = new ServiceCollection();
    TestLoggerSetup.AddSharedTestLogging(this.Services, TestLoggerSetup.TemplateProfile.Unit);
  }

  public virtual ValueTask InitializeAsync()
  {
    this.ServiceProvider = this.Services.BuildServiceProvider();
    return ValueTask.CompletedTask;
  }

  public virtual async ValueTask DisposeAsync()
  {
    // The provider is null if InitializeAsync never ran.
    if (this.ServiceProvider is not null)
    {
      await this.ServiceProvider.DisposeAsync().ConfigureAwait(false);
    }
    GC.SuppressFinalize(this);
  }
}
