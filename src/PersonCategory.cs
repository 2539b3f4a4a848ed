/*
 * Categories numbered 0 to 3, where None is the zero default value.
 */
namespace Jalnovik.TestTools;

public enum PersonCategory
{
	None = 0,

	TypeA = 1,
	TypeB = 2,
	NotApplicable = 3,
}
