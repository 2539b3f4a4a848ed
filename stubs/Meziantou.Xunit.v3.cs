/*
 * Stand-in for the Meziantou.Xunit.v3 parallel test framework, which no registry serves here. The
 * framework itself is not rebuilt: this plain attribute only lets a collection definition that
 * asks for parallel tests compile, and the tests of that collection then run one at a time.
 */
namespace Meziantou.Xunit.v3;

/// <summary>
/// Marks a test collection or class whose tests may run in parallel; here it has no effect.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class EnableParallelizationAttribute : Attribute
{
}
