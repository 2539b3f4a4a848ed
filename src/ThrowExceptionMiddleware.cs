/*
 * ASP.NET Core middleware that throws the same stored exception on every request, so later
 * middleware is never reached; without a custom one it uses an ApplicationException.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Http;

namespace Jalnovik.TestTools;

[DebuggerStepThrough]
public class ThrowExceptionMiddleware(RequestDelegate next, Exception? customException = null)
{
  private readonly RequestDelegate next = next ?? throw new ArgumentNullException(nameof(next));
  private readonly Exception exceptionToThrow = customException ?? new ApplicationException("Short-circuited by middleware.");

  public async Task InvokeAsync([NotNull] HttpContext context)
  {
    throw exceptionToThrow;
  }
}
