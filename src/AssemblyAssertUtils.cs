/*
 * Fails a test when an assembly declares any async void method. Types are gathered even when some
 * fail to load, and each type's own methods of every visibility, instance and static, are scanned.
 * A method counts when it carries the async state machine attribute and returns void. Each hit
 * becomes one message line, and the lines are joined into the assertion reason.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using AwesomeAssertions;

namespace Jalnovik.TestTools;

public static class AssemblyAssertUtils
{
    public static void AssertNoAsyncVoidMethods(this Assembly assembly)
    {
        var methods = assembly.GetAsyncVoidMethods()
            .Select(method => $"'{method.DeclaringType?.Name}.{method.Name}' is an Async void method.")
            .ToList();

        // The {0}{1}{2} placeholders take the assembly name, a newline and the joined lines, so a
        // failure lists every offending method.
        methods
            .Should()
            .BeEmpty(
                "async void methods should be avoided in assembly {0}{1}{2}",
                assembly.GetName().Name,
                Environment.NewLine,
                string.Join(Environment.NewLine, methods)
            );
    }

    private static IEnumerable<MethodInfo> GetAsyncVoidMethods(this Assembly assembly)
    {
        ArgumentNullException.ThrowIfNull(assembly);

        return from type in assembly.GetLoadableTypes()
               from method in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
               where method.HasAttribute<AsyncStateMachineAttribute>()
               where method.ReturnType == typeof(void)
               select method;
    }

    private static IEnumerable<Type> GetLoadableTypes([NotNull] this Assembly assembly)
    {
        ArgumentNullException.ThrowIfNull(assembly);

        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // The exception still carries the types that did load, with null slots for the ones
            // that failed, so the nulls are dropped and the scan goes on.
            return ex.Types.Where(t => t!=null)!;
        }
    }
    
    private static bool HasAttribute<TAttribute>([NotNull] this MethodInfo method)
        where TAttribute : Attribute
    {
        ArgumentNullException.ThrowIfNull(method);

        return (method.GetCustomAttributes(typeof(TAttribute), inherit: false).Length != 0);
    }
}
