/*
 * Turns a controller type and action name, or an endpoint name, into a relative request URI for
 * integration tests. For controllers, the framework's link generator is asked first. The
 * controller and action route attributes are also combined into a path whose tokens are filled
 * from the route values, and that path wins when a version was requested or the generator found
 * nothing. Leftover values become query parameters.
 */
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.WebUtilities;
using System.Reflection;

namespace Jalnovik.TestTools;

public static class TestApiUtils
{
    /// <summary>
    /// Throws InvalidOperationException when no attempt yields a path. A trailing "Controller" is
    /// dropped from the name, so OrdersController is routed as Orders and OrdersODataController as
    /// OrdersOData.
    /// </summary>
    public static Uri GetControllerActionEndpoint<TController>(LinkGenerator linkGenerator, string action, object? values = null, string? apiVersion = null)
    {
        ArgumentNullException.ThrowIfNull(linkGenerator);
        if (string.IsNullOrWhiteSpace(action)) throw new ArgumentException("Action name must be provided.", nameof(action));

        var controllerName = typeof(TController).Name;
        if (controllerName.EndsWith("Controller", StringComparison.Ordinal))
            controllerName = controllerName[..^"Controller".Length];

        var routeValues = values is null ? new RouteValueDictionary() : new RouteValueDictionary(values);
        if (!string.IsNullOrWhiteSpace(apiVersion))
            routeValues["version"] = apiVersion;

        // First, we try to generate the url using default routing patterns.
        var path = linkGenerator.GetPathByAction(action, controllerName, routeValues.Count == 0 ? null : routeValues);
        var prefersVersionedTemplate = !string.IsNullOrWhiteSpace(apiVersion);
        // Unresolved {tokens} are tolerated only when the generator found nothing, so a partly
        // filled template can still serve as a last resort.
        var controllerTemplate = TryBuildControllerPathFromTemplates<TController>(
            action,
            routeValues,
            apiVersion,
            allowUnresolvedTokens: path is null,
            prefersVersionedTemplate);

        if (!string.IsNullOrWhiteSpace(controllerTemplate) && (prefersVersionedTemplate || path is null))
            path = controllerTemplate;

        // Then, we check for default patterns with "OData" suffixes.
        if (path is null && controllerName.EndsWith("OData", StringComparison.Ordinal))
        {
            // OrdersOData becomes Orders, retrying the generator under the plain controller name.
            var defaultName = controllerName[..^"OData".Length];
            path = linkGenerator.GetPathByAction(action, defaultName, routeValues.Count == 0 ? null : routeValues);
        }

        if (path is null)
            throw new InvalidOperationException($"Route not found for controller '{controllerName}' and action '{action}'.");

        return new Uri(path, UriKind.Relative);
    }

    /// <summary>
    /// Returns null when the controller has no non-blank Route template, or when tokens stay
    /// unresolved and that is not allowed. For example, template api/orders with action template
    /// {id} and values {id=5, page=2} gives /api/orders/5?page=2.
    /// </summary>
    private static string? TryBuildControllerPathFromTemplates<TController>(
        string action,
        RouteValueDictionary routeValues,
        string? apiVersion,
        bool allowUnresolvedTokens,
        bool prefersVersionedTemplate)
    {
        var controllerType = typeof(TController);

        var controllerTemplates = controllerType.GetCustomAttributes<RouteAttribute>(inherit: true)
            .Select(attr => attr.Template)
            .Where(template => !string.IsNullOrWhiteSpace(template))
            .ToList();

        if (controllerTemplates.Count == 0) return null;

        var controllerTemplate = SelectControllerTemplate(controllerTemplates, prefersVersionedTemplate);
        if (string.IsNullOrWhiteSpace(controllerTemplate)) return null;

        var actionTemplate = ResolveActionTemplate(controllerType, action, routeValues);
        var combinedTemplate = CombineRouteTemplates(controllerTemplate, actionTemplate);

        var usedRouteValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var normalizedVersion = NormalizeApiVersionForUrlSegment(apiVersion);

        var path = ReplaceRouteTokens(
            combinedTemplate,
            controllerType,
            action,
            routeValues,
            normalizedVersion,
            usedRouteValues,
            allowUnresolvedTokens);
        if (path is null) return null;

        // Null values are skipped. The version key is skipped only if a token consumed it;
        // otherwise the raw apiVersion is appended rather than the normalized one, so 1.0 becomes
        // ?version=1.0.
        foreach (var (key, value) in routeValues)
        {
            if (value is null || usedRouteValues.Contains(key)) continue;
            path = QueryHelpers.AddQueryString(path, key, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty);
        }

        return path;
    }

    /// <summary>
    /// With a version requested, the first template containing {version:apiVersion} wins, otherwise
    /// the first without it, and the first template is the fallback either way. Only that exact
    /// token text, in any letter case, marks a template as versioned.
    /// </summary>
    private static string? SelectControllerTemplate(IEnumerable<string> controllerTemplates, bool prefersVersionedTemplate)
    {
        var templates = controllerTemplates.ToList();
        if (templates.Count == 0) return null;

        if (prefersVersionedTemplate)
            return templates.FirstOrDefault(template => template.Contains("{version:apiVersion}", StringComparison.OrdinalIgnoreCase))
                ?? templates[0];

        return templates.FirstOrDefault(template => !template.Contains("{version:apiVersion}", StringComparison.OrdinalIgnoreCase))
            ?? templates[0];
    }

    /// <summary>
    /// Scores every HTTP-method template on all public instance methods with the action's exact
    /// name. For each template it counts the route values that fill its parameters, the parameters
    /// left unfilled and the values it does not use.
    /// </summary>
    private static string? ResolveActionTemplate(Type controllerType, string action, RouteValueDictionary routeValues)
    {
        var actionTemplates = controllerType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(method => method.Name.Equals(action, StringComparison.Ordinal))
            .SelectMany(method => GetHttpMethodTemplates(method))
            .ToList();

        if (actionTemplates.Count == 0)
            return null;

        var templateCandidates = actionTemplates
            .Select((template, index) =>
            {
                var normalizedTemplate = template ?? string.Empty;
                var parameterSet = new HashSet<string>(ExtractTemplateParameterNames(normalizedTemplate), StringComparer.OrdinalIgnoreCase);
                var matchedValues = parameterSet.Count(parameter => routeValues.TryGetValue(parameter, out var value) && value is not null);
                var missingValues = parameterSet.Count - matchedValues;
                var unusedValues = routeValues.Count(routeValue => !parameterSet.Contains(routeValue.Key));

                return new { Template = normalizedTemplate, Index = index, MatchedValues = matchedValues, MissingValues = missingValues, UnusedValues = unusedValues };
            })
            .ToList();

        // Among templates with nothing missing, more filled parameters wins, then fewer unused
        // values, then the longer template, then declaration order. With values {id=5}, {id}
        // scores matched 1 and unused 0, so it beats an empty template with matched 0 and unused
        // 1.
        var bestMatch = templateCandidates
            .Where(candidate => candidate.MissingValues == 0)
            .OrderByDescending(candidate => candidate.MatchedValues)
            .ThenBy(candidate => candidate.UnusedValues)
            .ThenByDescending(candidate => candidate.Template.Length)
            .ThenBy(candidate => candidate.Index)
            .FirstOrDefault();

        if (bestMatch is not null)
            return bestMatch.Template;

        // When every template lacks some value, the one missing the fewest is taken, with the same
        // tie-breakers. First cannot fail here because the list was checked as non-empty.
        var leastBrokenMatch = templateCandidates
            .OrderBy(candidate => candidate.MissingValues)
            .ThenByDescending(candidate => candidate.MatchedValues)
            .ThenBy(candidate => candidate.UnusedValues)
            .ThenByDescending(candidate => candidate.Template.Length)
            .ThenBy(candidate => candidate.Index)
            .First();

        return leastBrokenMatch.Template;
    }

    /// <summary>
    /// An override without its own HTTP-method attributes borrows those of the method it overrides.
    /// An action with none at all yields a single null template, which is later treated as empty,
    /// so it still takes part in the scoring.
    /// </summary>
    private static IEnumerable<string?> GetHttpMethodTemplates(MethodInfo methodInfo)
    {
        var attributes = methodInfo.GetCustomAttributes<HttpMethodAttribute>(inherit: true).ToList();
        if (attributes.Count == 0)
        {
            var baseDefinition = methodInfo.GetBaseDefinition();
            if (baseDefinition != methodInfo)
                attributes = baseDefinition.GetCustomAttributes<HttpMethodAttribute>(inherit: true).ToList();
        }

        return attributes.Count == 0
            ? [null]
            : attributes.Select(attr => attr.Template);
    }

    private static IEnumerable<string> ExtractTemplateParameterNames(string template)
    {
        // Matches {name}, {name:constraint} and {name?} and yields the part before any colon or
        // question mark, so {id:int?} yields id.
        foreach (Match match in Regex.Matches(template, @"\{(?<name>[^}:?]+)(:[^}]*)?\??\}", RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant))
        {
            var name = match.Groups["name"].Value;
            if (!string.IsNullOrWhiteSpace(name))
                yield return name;
        }
    }

    private static string CombineRouteTemplates(string controllerTemplate, string? actionTemplate)
    {
        if (string.IsNullOrWhiteSpace(actionTemplate))
            return controllerTemplate.Trim();

        // An action template containing odata anywhere, in any letter case, replaces the
        // controller template entirely.
        if (actionTemplate.Contains("odata", StringComparison.OrdinalIgnoreCase))
            return actionTemplate.TrimStart('/');

        // A leading slash or ~/ also makes the action template absolute, so ~/health becomes
        // /health and the controller template is ignored.
        if (actionTemplate.StartsWith('/') || actionTemplate.StartsWith("~/", StringComparison.Ordinal))
            return actionTemplate.TrimStart('~');

        return controllerTemplate.TrimEnd('/') + "/" + actionTemplate.TrimStart('/');
    }

    private static string? ReplaceRouteTokens(
        string template,
        Type controllerType,
        string action,
        RouteValueDictionary routeValues,
        string? normalizedVersion,
        ISet<string> usedRouteValues,
        bool allowUnresolvedTokens)
    {
        var controllerName = controllerType.Name.EndsWith("Controller", StringComparison.Ordinal)
            ? controllerType.Name[..^"Controller".Length]
            : controllerType.Name;

        var path = template
            .Replace("[controller]", SlugUtils.Slugify(controllerName), StringComparison.Ordinal)
            .Replace("[action]", SlugUtils.Slugify(action), StringComparison.Ordinal);

        path = Regex.Replace(path, @"\{(?<name>[^}:?]+)(:[^}]*)?\??\}", match =>
        {
            var name = match.Groups["name"].Value;
            // The version token is filled from the normalized version and marked as used; with no
            // version, it stays in the path as written.
            if (name.Equals("version", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(normalizedVersion))
                {
                    usedRouteValues.Add("version");
                    return normalizedVersion;
                }

                return match.Value;
            }

            if (routeValues.TryGetValue(name, out var value) && value is not null)
            {
                usedRouteValues.Add(name);
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;
            }

            return match.Value;
        }, RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

        // Any brace still present means a token was not filled, so the path is rejected unless
        // unresolved tokens were allowed.
        if (!allowUnresolvedTokens && (path.Contains('{', StringComparison.Ordinal) || path.Contains('}', StringComparison.Ordinal)))
            return null;

        // Forces a single leading slash and collapses doubled slashes left by empty substitutions:
        // api/{id}/x with an empty id becomes /api/x.
        path = "/" + path.TrimStart('/');
        path = path.Replace("//", "/", StringComparison.Ordinal);
        return path;
    }

    /// <summary>
    /// Shortens a version for use in a path: 1.0 becomes 1, 2.1 stays 2.1, and 1.0.0 becomes 1.0
    /// because only major and minor are kept. Strings that Version cannot parse, such as a bare 1
    /// or v1, are returned unchanged.
    /// </summary>
    private static string? NormalizeApiVersionForUrlSegment(string? apiVersion)
    {
        if (string.IsNullOrWhiteSpace(apiVersion))
            return null;

        if (Version.TryParse(apiVersion, out var parsedVersion))
        {
            if (parsedVersion.Build < 0 && parsedVersion.Revision < 0 && parsedVersion.Minor == 0)
                return parsedVersion.Major.ToString(System.Globalization.CultureInfo.InvariantCulture);

            return parsedVersion.Major.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + "."
                + parsedVersion.Minor.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        return apiVersion;
    }

    /// <summary>
    /// The version is merged into the route values as "version". Throws InvalidOperationException
    /// when the generator resolves no path for the name.
    /// </summary>
    public static Uri GetMinimalApiEndpoint(LinkGenerator linkGenerator, string endpointName, object? values = null, string? apiVersion = null)
    {
        ArgumentNullException.ThrowIfNull(linkGenerator);
        if (string.IsNullOrWhiteSpace(endpointName)) throw new ArgumentException("Endpoint name must be provided.", nameof(endpointName));

        if (!string.IsNullOrWhiteSpace(apiVersion))
        {
            var routeValues = values is null ? new RouteValueDictionary() : new RouteValueDictionary(values);
            routeValues["version"] = apiVersion;
            values = routeValues;
        }

        var path = linkGenerator.GetPathByName(endpointName, values);
        return path is null ? throw new InvalidOperationException("Route not found.") : new Uri(path, UriKind.Relative);
    }
}
