/*
 * Four statuses numbered 0 to 3, each carrying a Display attribute whose Name and Description can
 * be read through reflection as user-facing text.
 */
using System.ComponentModel.DataAnnotations;

namespace Jalnovik.TestTools;

public enum MockEnumOption
{
	[Display(Name = "Pending Approval", Description = "The request is pending approval.")]
	PendingApproval = 0,
	[Display(Name = "Approved", Description = "The request has been approved.")]
	Approved = 1,
	[Display(Name = "Rejected", Description = "The request has been rejected.")]
	Rejected = 2,
	[Display(Name = "Completed", Description = "The task has been completed.")]
	Completed = 3
}
