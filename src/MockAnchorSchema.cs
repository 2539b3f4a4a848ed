/*
 * Two mutable records, Product and Price, related only through a matching ProductId value, without
 * navigation properties; as records, two instances compare equal when all their property values
 * match.
 */
using System;
using System.Diagnostics;

namespace Jalnovik.TestTools;

public static class MockAnchorSchema
{
	[DebuggerDisplay("""Id={ProductId}, Name={Name}""")]
	public record Product
	{
		public int ProductId { get; set; }
		public string Name { get; set; } = null!;
	}

	[DebuggerDisplay("""ProductId={ProductId}, PriceValue={Value} Effective from {EffectiveFrom} to {EffectiveTo}""")]
	public record Price
	{
		public int ProductId { get; set; }
		public decimal Value { get; set; }
		public DateTime EffectiveFrom { get; set; }
		public DateTime? EffectiveTo { get; set; }
	}
}
