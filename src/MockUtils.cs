/*
 * Test helpers that seed, read and wipe database entities through an IServiceProvider, build a
 * DefaultHttpContext with in-memory bodies, and stub slow or failing tasks. Each database helper
 * opens its own async scope and resolves the DbContext there, so every call works on a fresh
 * context. By default, seeding first wipes every entity set in the model, so an insert replaces
 * earlier data instead of adding to it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Text;

namespace Jalnovik.TestTools;
public static class MockUtils
{
    public static async Task InsertMockDataAsync<TEntity, TDbContext>(this IServiceProvider service, IEnumerable<TEntity> entities, bool deleteAllExistingData = true)
        where TEntity : class
        where TDbContext : DbContext
    {
        // Disposing the scope disposes the context, so saved entities are no longer tracked once
        // this returns.
        await using AsyncServiceScope scope = service.CreateAsyncScope();

        var scopedServices = scope.ServiceProvider;
        var db = scopedServices.GetRequiredService<TDbContext>();

        if (deleteAllExistingData)
        {
            // The wipe saves its own changes, so deletions are committed before the new rows are
            // added.
            await DeleteAllMockDataAsync(db).ConfigureAwait(false);
        }

        var dbSet = db.Set<TEntity>();
        await dbSet.AddRangeAsync(entities).ConfigureAwait(false);
        await db.SaveChangesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Wraps the entity in a one-element collection and reuses the collection overload, including
    /// its default wipe.
    /// </summary>
    public static async Task InsertMockDataAsync<TEntity, TDbContext>(this IServiceProvider service, TEntity entity, bool deleteAllExistingData = true)
        where TEntity : class
        where TDbContext : DbContext
        => await service.InsertMockDataAsync<TEntity, TDbContext>(entities: [entity], deleteAllExistingData: deleteAllExistingData).ConfigureAwait(false);

    public static async Task<IReadOnlyList<TEntity>> QueryMockDataAsync<TEntity, TDbContext>(this IServiceProvider service, Func<TEntity, bool> predicate, params string[] includeProperties)
        where TEntity : class
        where TDbContext : DbContext
    {
        await using AsyncServiceScope scope = service.CreateAsyncScope();

        var scopedServices = scope.ServiceProvider;
        var db = scopedServices.GetRequiredService<TDbContext>();

        // The predicate is a Func rather than an expression, so the whole set is loaded and
        // filtered in memory. ToList materializes the rows before the scope disposes the context.
        return db.Set<TEntity>().Where(predicate).ToList();
    }

    /// <summary>
    /// Delete all mock data from the given DbContext.
    /// </summary>
    /// <typeparam name="TDbContext">
    /// The type of the DbContext.
    /// </typeparam>
    /// <param name="dbContext">
    /// The instance of the DbContext.
    /// </param>
    public static async Task DeleteAllMockDataAsync<TDbContext>(TDbContext dbContext) where TDbContext : DbContext
    {
        var entityTypes = dbContext.Model.GetEntityTypes();

        foreach (var entityType in entityTypes)
        {
            var entityClrType = entityType.ClrType;

            // Looks for a DbSet<T> property declared on the context whose T matches this entity's
            // CLR type.
            var dbSetProperty = dbContext.GetType().GetProperties()
                .FirstOrDefault(property =>
                    property.PropertyType.IsGenericType &&
                    property.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>) &&
                    property.PropertyType.GenericTypeArguments[0] == entityClrType);

            var dbSet = dbSetProperty?.GetValue(dbContext) as IQueryable;
            // Falls back to Set<T>() only for keyed entity types that are neither owned nor
            // shared-type. Other types get no set and are skipped.
            if (dbSet is null && !entityType.IsOwned() && !entityType.HasSharedClrType && entityType.FindPrimaryKey() is not null)
                dbSet = typeof(DbContext).GetMethod(nameof(DbContext.Set), Type.EmptyTypes)!.MakeGenericMethod(entityClrType).Invoke(dbContext, null) as IQueryable;

            if (dbSet != null)
            {
                // Loading the rows makes the context track them, so RemoveRange can mark them
                // Deleted. The single SaveChanges at the end issues all the deletes.
                var entities = await dbSet.OfType<object>().ToListAsync();

                dbContext.RemoveRange(entities);
            }
        }

        // Ensure changes are saved
        await dbContext.SaveChangesAsync().ConfigureAwait(false);
    }

    public static DefaultHttpContext CreateHttpContext(
        string requestAcceptHeader = "application/json",
        string responseContentType = "application/json",
        int statusCode = 200,
        string responseBodyContent = "{}"
    )
    {
        var context = new DefaultHttpContext();

        context.Request.Headers.Accept = requestAcceptHeader;
        context.Response.StatusCode = statusCode;
        context.Response.ContentType = responseContentType;

        var responseBodyStream = new MemoryStream();
        // leaveOpen keeps the stream usable after the writer is disposed, and Flush pushes the
        // buffered text into it.
        using (var writer = new StreamWriter(responseBodyStream, Encoding.UTF8, leaveOpen: true))
        {
            writer.Write(responseBodyContent);
            writer.Flush();
        }
        responseBodyStream.Position = 0; // Reset to the beginning of the stream

        context.Response.Body = responseBodyStream;

        // The request body is a separate stream holding the same text as the response body.
        context.Request.Body = new MemoryStream(Encoding.UTF8.GetBytes(responseBodyContent));

        return context;
    }

    public static async Task MockLongRunningTaskAsync(
        int delayInMillisecond = 3000,
        CancellationToken cancellationToken = default
    )
    {
        // Cancelling the token ends the delay early with a TaskCanceledException.
        await Task.Delay(delayInMillisecond, cancellationToken).ConfigureAwait(false);
    }

    public static Task MockErrorTaskAsync(string callerName)
    {
        // The method is not async, so it throws at the call itself instead of returning a faulted
        // task.
        throw new ApplicationException($"This is a simulated throw exception by {callerName}");
    }

}
