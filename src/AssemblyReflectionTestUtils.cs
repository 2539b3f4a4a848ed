/*
 * Finds concrete classes in an assembly whose base-class chain includes a given base, either an
 * exact non-generic type or any constructed form of an open generic definition. Each finder
 * validates its arguments, filters GetTypes through a private chain walker and sorts by FullName
 * ordinally, giving a stable order. Interfaces are never examined.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Jalnovik.TestTools;

public static class AssemblyReflectionTestUtils
{
  public static Type[] FindConcreteTypesDerivedFromOpenGenericBase(
    [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)]
    Assembly assembly,
    Type openGenericBaseType)
  {
    ArgumentNullException.ThrowIfNull(assembly);
    ArgumentNullException.ThrowIfNull(openGenericBaseType);

    // Only a definition such as Base<> is accepted, since ancestors are compared by their generic
    // definition.
    if (!openGenericBaseType.IsGenericTypeDefinition)
    {
      throw new ArgumentException(
        "openGenericBaseType must be an open generic type definition.",
        nameof(openGenericBaseType));
    }

    return [
      .. assembly
        .GetTypes()
        .Where(type =>
          type is not null &&
          type.IsClass &&
          !type.IsAbstract &&
          InheritsFromOpenGenericBase(type, openGenericBaseType))
        .OrderBy(type => type.FullName, StringComparer.Ordinal)
    ];
  }

  public static Type[] FindConcreteTypesDerivedFromBase(
    [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)]
    Assembly assembly,
    Type baseType)
  {
    ArgumentNullException.ThrowIfNull(assembly);
    ArgumentNullException.ThrowIfNull(baseType);

    // Rejects Base<>; a constructed type such as Base<int> passes and is then matched by exact
    // equality.
    if (baseType.IsGenericTypeDefinition)
    {
      throw new ArgumentException(
        "baseType must be a non-generic base class.",
        nameof(baseType));
    }

    return [
      .. assembly
        .GetTypes()
        .Where(type =>
          type is not null &&
          type.IsClass &&
          !type.IsAbstract &&
          InheritsFromBase(type, baseType))
        .OrderBy(type => type.FullName, StringComparer.Ordinal)
    ];
  }

  private static bool InheritsFromOpenGenericBase(Type candidateType, Type openGenericBaseType)
  {
    ArgumentNullException.ThrowIfNull(candidateType);
    ArgumentNullException.ThrowIfNull(openGenericBaseType);

    // Starts at the parent, so the candidate never matches itself. Example: for Foo : Mid and Mid
    // : Base<int>, the walk visits Mid, then Base<int>, whose definition equals Base<>.
    var current = candidateType.BaseType;
    while (current is not null)
    {
      if (current.IsGenericType && current.GetGenericTypeDefinition() == openGenericBaseType)
      {
        return true;
      }

      current = current.BaseType;
    }

    return false;
  }

  private static bool InheritsFromBase(Type candidateType, Type baseType)
  {
    ArgumentNullException.ThrowIfNull(candidateType);
    ArgumentNullException.ThrowIfNull(baseType);

    var current = candidateType.BaseType;
    while (current is not null)
    {
      if (current == baseType)
      {
        return true;
      }

      current = current.BaseType;
    }

    return false;
  }
}
