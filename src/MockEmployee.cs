/*
 * Describes an employee as a record, so two instances compare equal when all their property values
 * match. It carries the soft-delete fields from ISoftDeleteEntity and an optional department link
 * through DepartmentId and the virtual Department navigation. FullName joins the two name parts
 * with one space and renders a null part as empty, so FirstName null and LastName "B" give " B".
 * Neither constructor sets EmployeeId, so it stays Guid.Empty until a caller or the data store
 * assigns it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents a mock entity for an employee that implements the <see cref="ISoftDeleteEntity"/> interface,
/// providing properties and methods for tracking, managing employee information, and handling soft deletion.
/// </summary>
[DebuggerDisplay("Id={EmployeeId}, FullName={FullName}, Salary={Salary}")]
public record MockEmployee : ISoftDeleteEntity
{
    /// <summary>
    /// The unique identifier of the employee.
    /// </summary>
    [Key]
    public Guid EmployeeId { get; set; }

    /// <summary>
    /// The employee first name.
    /// </summary>
    public string? FirstName { get; set; }

    /// <summary>
    /// The employee last name.
    /// </summary>
    public string? LastName { get; set; }

    /// <summary>
    /// Retrieves the full name by combining the first name and last name.
    /// </summary>
    /// <returns>A string that represents the employee's full name, formatted as "FirstName LastName".</returns>
    public string FullName() => $"{FirstName} {LastName}";

    /// <summary>
    /// The current employee's annual salary.
    /// </summary>
    public decimal Salary { get; set; }

    /// <summary>
    /// The preferred locale for the employee.
    /// </summary>
    public string? Locale { get; set; } = String.Empty;

    /// <summary>
    /// Indicates whether the employee is considered deleted.
    /// This property is defined by the <see cref="ISoftDeleteEntity"/> interface.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Stores the timestamp when the entity was deleted.
    /// This property is defined by the <see cref="ISoftDeleteEntity"/> interface.
    /// </summary>
    public DateTime? DeleteTimeStamp { get; set; }

    /// <summary>
    /// The unique identifier of the department where the employee works.
    /// </summary>
    public Guid? DepartmentId { get; set; }

    /// <summary>
    /// Represents the department associated with the employee,
    /// providing a reference to the department where the employee is assigned.
    /// </summary>
    public virtual MockDepartment? Department { get; set; }

    /// <summary>
    /// Initializes a new instance of the MockEmployee class with no parameters.
    /// </summary>
    public MockEmployee(){}

    /// <summary>
    /// Initializes a new instance of the MockEmployee class.
    /// </summary>
    /// <param name="firstName">First name.</param>
    /// <param name="lastName">Last name.</param>
    /// <param name="salary">Salary.</param>
    /// <param name="locale">Locale.</param>
    public MockEmployee(string? firstName, string? lastName, decimal salary, string? locale)
    {
        // Values are stored exactly as given, with no checks, so null or empty names and a zero or
        // negative salary are all accepted.
        FirstName = firstName;
        LastName  = lastName;
        Salary    = salary;
        // This assignment replaces the String.Empty initializer, so passing null leaves Locale
        // null rather than empty. IsDeleted stays false and DeleteTimeStamp stays null after this
        // constructor.
        Locale    = locale;
    }
}
