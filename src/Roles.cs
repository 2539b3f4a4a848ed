/*
 * Plain enum without Flags, numbered 0 to 4; Guest is the zero default.
 */
namespace Jalnovik.TestTools;

public enum Roles
{
	Guest = 0,

	Developer = 1,
	Tester = 2,
	Auditor = 3,
	Host = 4,
}
