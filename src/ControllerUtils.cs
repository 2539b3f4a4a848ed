using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.Versioning;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides utility methods for controllers used to make tests more readable and easier to maintain.
/// </summary>
[Obsolete("Use TestApiUtils.GetControllerActionEndpoint that use LinkGenerator-based endpoint resolution", true)]

public static class ControllerUtils
{
    /// <summary>
    /// Gets the endpoint URI for the specified controller type.
    /// </summary>
    /// <typeparam name="TController">The controller type.</typeparam>
    /// <returns>A read-only field that represents the HTTP request URI of the controller endpoint.</returns>
    public static Uri GetControllerActionEndpoint<TController>(string controllerActionName, 
        bool isSlugify = true) where TController : ControllerBase
    {
        var controllerType = typeof(TController);
        var controllerName = controllerType.Name.Remove(controllerType.Name.LastIndexOf("Controller", StringComparison.Ordinal));
        
        // Get class-level route (e.g., "[Route("api/[controller]")]")
        var classRoute = controllerType.GetCustomAttributes<RouteAttribute>().FirstOrDefault();
        var classRouteTemplate = classRoute?.Template ?? string.Empty;
        
        // Get API version
        var apiVersionAttr = controllerType.GetCustomAttribute<ApiVersionAttribute>();
        var apiVersion = apiVersionAttr?.Versions[0];
        var apiVersionString = apiVersion is not null ? $"{apiVersion.MajorVersion}.{apiVersion.MinorVersion}" : "1.0";
        
        // Get action method and extract route from its HTTP method attributes (e.g., "[HttpGet("{id}")]")
        var actionMethod = GetActionMethod(controllerType, controllerActionName);
        if (actionMethod is null)
        {
            throw new ArgumentException($"Action method '{controllerActionName}' not found in controller '{controllerType.Name}'.");
        }
        
        if (isSlugify)
        {
            controllerName = controllerName.Slugify();
            controllerActionName = controllerActionName.Slugify();
        }

        var actionRouteTemplate = GetRouteTemplateFromActionAttributes(actionMethod);
        
        // Combine routes: [Route("api/[controller]")] + [HttpGet("{id}")] = "api/[controller]/{id}"
        var combinedRouteTemplate = CombineRouteTemplates(classRouteTemplate, actionRouteTemplate);

        // Replace route tokens
        combinedRouteTemplate = combinedRouteTemplate
            ?.Replace("[controller]", controllerName, StringComparison.Ordinal)
            .Replace("{version:apiVersion}", apiVersionString, StringComparison.Ordinal)
            .Replace("[action]", controllerActionName, StringComparison.Ordinal);
        
        return new Uri($"/{combinedRouteTemplate}", UriKind.Relative);
    }
    
    private static MethodInfo? GetActionMethod(Type controllerType, string actionName)
    {
        var methods = controllerType.GetMethods(BindingFlags.Public | BindingFlags.Instance);
        foreach (var method in methods)
        {
            if (method.Name.Equals(actionName, StringComparison.OrdinalIgnoreCase))
            {
                var httpMethods = method.GetCustomAttributes()
                    .OfType<HttpMethodAttribute>();
                
                if (httpMethods.Any())
                {
                    return method;
                }
            }
        }
        return null;
    }
    
    private static string? GetRouteTemplateFromActionAttributes(MethodInfo actionMethod)
    {
        var httpMethodAttrs = actionMethod.GetCustomAttributes()
            .OfType<HttpMethodAttribute>();
        
        var templates = httpMethodAttrs.Select(attr => attr.Template).Where(template => template is not null).Distinct().ToList();
        return string.Join("/", templates);
    }
    
    private static string? CombineRouteTemplates(string controllerRoute, string? actionRoute)
    {
        // Handle OData exception: actionRoute replaces entire controller route
        if (!string.IsNullOrWhiteSpace(actionRoute) &&
            actionRoute.Contains("odata", StringComparison.OrdinalIgnoreCase))
        {
            return actionRoute.TrimStart('/');
        }
        
        if (string.IsNullOrWhiteSpace(actionRoute))
        {
            return controllerRoute;
        }

        // An action template that starts with "/" or "~/" overrides the controller route
        if (actionRoute.StartsWith('/') || actionRoute.StartsWith("~/", StringComparison.Ordinal))
        {
            return actionRoute.TrimStart('~', '/');
        }
        
        if (string.IsNullOrWhiteSpace(controllerRoute))
        {
            return actionRoute;
        }
        
        return controllerRoute.TrimEnd('/') + "/" + actionRoute.TrimStart('/');
    }
}
