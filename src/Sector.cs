/*
 * Defines a sector enum whose only member, NotKnown, is zero.
 */
namespace Jalnovik.TestTools;

public enum Sector
{
	NotKnown = 0,
}
