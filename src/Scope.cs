/*
 * Defines a scope enum whose only member, NotKnown, is zero.
 */
namespace Jalnovik.TestTools;

public enum Scope
{
	NotKnown = 0,
}
