/*
 * Describes an organization as a record with soft-delete fields and a virtual collection of its
 * departments. The parameterless constructor is the only place that fills in defaults, so an
 * instance made this way starts with an empty department list and no delete timestamp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock organization that implements the <see cref="ISoftDeleteEntity"/> interface,
/// providing properties and methods for tracking, managing organization information, and handling soft deletion.
/// </summary>
[DebuggerDisplay("Id={OrganizationId}, Name={Name}")]
public record MockOrganization : ISoftDeleteEntity
{
    /// <summary>
    /// Organization unique identifier.
    /// </summary>
    [Key]
    public Guid OrganizationId { get; set; }

    /// <summary>
    /// Organization name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Departments of the organization.
    /// </summary>
    public virtual ICollection<MockDepartment> Departments { get; set; }

    /// <summary>
    /// Indicates whether the organization is considered deleted.
    /// This property is defined by the <see cref="ISoftDeleteEntity"/> interface.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Stores the timestamp when the organization was deleted.
    /// This property is defined by the <see cref="ISoftDeleteEntity"/> interface.
    /// </summary>
    public DateTime? DeleteTimeStamp { get; set; }

    /// <summary>
    /// Initializes a new instance of the MockOrganization class with no parameters.
    /// </summary>
    public MockOrganization()
    {
        // An empty list keeps Departments non-null, so callers can add departments right away
        // without creating the collection first.
        Departments = new List<MockDepartment>();
        // A live organization has no deletion timestamp while IsDeleted stays false.
        DeleteTimeStamp = null;
    }
}
