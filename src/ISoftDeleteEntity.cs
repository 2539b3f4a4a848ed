/*
 * Contract exposing a settable IsDeleted flag and a nullable DeleteTimeStamp.
 */
using System;

namespace Jalnovik.TestTools;

public interface ISoftDeleteEntity
{
	public bool IsDeleted { get; set; }
	public DateTime? DeleteTimeStamp { get; set; }
}
