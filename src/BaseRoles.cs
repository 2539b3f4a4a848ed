/*
 * Bit flags that combine with |; Flag1And2 equals 3, the two lowest bits set.
 */
using System;

namespace Jalnovik.TestTools;

[Flags]
public enum BaseRoles
{
	None = 0,

	Flag1 = 1 << 0,
	Flag2 = 1 << 1,
	Flag3 = 1 << 2,
	Flag4 = 1 << 3,
	Flag5 = 1 << 4,

	Flag1And2 = Flag1 | Flag2,
}
