/*
 * Entity classes for a star layout: each sales fact references one product and one customer by
 * Guid, and each dimension lists its facts. ForeignKey attributes tie each key to its navigation
 * property, which is virtual so an ORM proxy can override it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace Jalnovik.TestTools;

public static class MockStarSchema
{
	[DebuggerDisplay("""Id={SalesFactId}, Amount={Amount}, Quantity={Quantity}, TransactionDate={TransactionDate}""")]
	public class MockSalesFact
	{
		public Guid SalesFactId { get; set; }
		public decimal Amount { get; set; }
		public int Quantity { get; set; }
		public DateOnly TransactionDate { get; set; }

		/// <summary>
		/// The string must match the navigation property's name, so renaming ProductDimension
		/// requires updating it here too.
		/// </summary>
		[ForeignKey("ProductDimension")]
		public Guid ProductId { get; set; }
		public virtual MockProductDimension ProductDimension { get; set; } = null!;

		[ForeignKey("CustomerDimension")]
		public Guid CustomerId { get; set; }
		public virtual MockCustomerDimension CustomerDimension { get; set; } = null!;
	}

	[DebuggerDisplay("""Id={ProductId}, Name={Name}, Price={Price}""")]
	public class MockProductDimension
	{
		public Guid ProductId { get; set; }
		public string Name { get; set; } = null!;
		public decimal Price { get; set; }

		/// <summary>
		/// Get-only and initialized empty, so the collection instance stays fixed while its
		/// contents can change.
		/// </summary>
		public virtual ICollection<MockSalesFact> SalesFacts { get; } = [];
	}

	[DebuggerDisplay("""Id={CustomerId}, Name={FirstName} {LastName}, Email={Email}, Phone={Phone}""")]
	public class MockCustomerDimension
	{
		public Guid CustomerId { get; set; }

		public string FirstName { get; set; } = null!;
		public string LastName { get; set; } = null!;
		public string Email { get; set; } = null!;
		public string Phone { get; set; } = null!;

		public virtual ICollection<MockSalesFact> SalesFacts { get; } = [];
	}
}
