/*
 * Builds the HTTP handler chain for an HttpClient over an in-memory test server. The primary
 * handler comes from the server, caller-supplied delegating handlers are kept in order, and Build
 * links them in front of it.
 */
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Http;

namespace Jalnovik.TestTools;

public class TestServerHttpMessageHandlerBuilder(TestServer testServer, IServiceProvider services, IList<DelegatingHandler>? additionalHandlers = null) : HttpMessageHandlerBuilder
{
    private string? _name;

    public override IList<DelegatingHandler> AdditionalHandlers { get; } = additionalHandlers ?? new List<DelegatingHandler>();

    public override string Name { get => _name!; [param: System.Diagnostics.CodeAnalysis.DisallowNull]
        set
        {
            ArgumentNullException.ThrowIfNull(value);
            _name = value;
        }
    }

    public override HttpMessageHandler? PrimaryHandler { get; set; } = testServer.CreateHandler();  

    public override IServiceProvider Services { get; } = services;

    public override HttpMessageHandler Build()
    {
        // If PrimaryHandler is set to null after construction, Build throws instead of producing a
        // chain with no final handler.
        if (PrimaryHandler == null)
        {
            throw new InvalidOperationException("PrimaryHandler must not be null");
        }
        return CreateHandlerPipeline(PrimaryHandler, AdditionalHandlers);
    }
}
