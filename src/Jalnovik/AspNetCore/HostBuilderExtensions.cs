/*
 * Extensions that insert ThrowExceptionMiddleware into an ASP.NET Core pipeline, passing a custom
 * exception to it as a constructor argument only when one is given, so that the middleware's own
 * default applies otherwise.
 */
using Microsoft.AspNetCore.Builder;
using Jalnovik.TestTools;
using System;

namespace Jalnovik.AspNetCore;

public static class HostBuilderExtensions
{
    public static IApplicationBuilder UseThrowException(this IApplicationBuilder builder, Exception? customException = null) =>
        customException is null ? builder.UseMiddleware<ThrowExceptionMiddleware>() : builder.UseMiddleware<ThrowExceptionMiddleware>(customException);

    /// <summary>
    /// UseWhen runs the branch only for requests whose predicate returns true, then rejoins the
    /// main pipeline.
    /// </summary>
    public static IApplicationBuilder UseThrowExceptionWhen(this IApplicationBuilder builder, Func<Microsoft.AspNetCore.Http.HttpContext, bool> predicate, Exception? customException = null) =>
        builder.UseWhen(predicate, applicationBuilder => applicationBuilder.UseThrowException(customException));
}
