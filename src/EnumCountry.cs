/*
 * Enum with one member, NotKnown, which is the zero default value.
 */
namespace Jalnovik.TestTools;

public enum EnumCountry
{
	NotKnown = 0,
}
