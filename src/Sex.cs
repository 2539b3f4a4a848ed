/*
 * Defines a sex enum whose only member, NotKnown, is zero.
 */
namespace Jalnovik.TestTools;

public enum Sex
{
	NotKnown = 0,
}
