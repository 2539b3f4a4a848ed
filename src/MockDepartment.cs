/*
 * Holds one department's persisted fields and its employee collection, and offers helpers that
 * read and change that collection. The constructor sets Employees to an empty list, so AddEmployee
 * and AddEmployees can add to it at once. FindEmployee and CalculateAverageSalary then read
 * whatever the collection holds when they are called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Jalnovik.TestTools
{
	/// <summary>
	/// Represents a department entity in the mock data model.
	/// Part of an object hierarchy for testing.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Id={DepartmentId}, Name={Name}")]
	public record MockDepartment : ISoftDeleteEntity
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MockDepartment"/> class.
		/// </summary>
		public MockDepartment()
		{
			// Without this, Employees would be null on a new instance and every Add call would
			// throw; the public setter can still replace it later.
			this.Employees = new List<MockEmployee>();
		}
		#endregion

		#region Persisted Properties


		/// <summary>
		/// Gets or sets the unique identifier for the department.
		/// </summary>
		[Key]
		public Guid DepartmentId { get; set; }

		/// <summary>
		/// Gets or sets the name of the department.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the flag indicating whether the department is deleted. 
		/// </summary>
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Gets or sets the date and time when the department was marked as deleted.
		/// </summary>
		public DateTime? DeleteTimeStamp { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier for the organization to which the department belongs.
		/// </summary>
		public Guid? OrganizationId { get; set; }

		/// <summary>
		/// Gets or sets the organization to which the department belongs.
		/// </summary>
		public virtual MockOrganization Organization { get; set; }

		/// <summary>
		/// Gets or sets the list of employees in the department.
		/// </summary>
		public virtual ICollection<MockEmployee> Employees { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Adds an employee to the department.
		/// </summary>
		/// <param name="employee">The employee to add.</param>
		public void AddEmployee(MockEmployee employee)
		{
			// No null or duplicate check is made, so the same employee added twice appears twice
			// in the list.
			this.Employees.Add(employee);
		}

		/// <summary>
		/// Adds multiple employees to the department.
		/// </summary>
		/// <param name="employees">The list of employees to add.</param>
		public void AddEmployees(IList<MockEmployee> employees)
		{
			// A null argument is treated as an empty list, so nothing is added and no exception is
			// thrown.
			foreach (var employee in employees ?? Enumerable.Empty<MockEmployee>())
			{
				this.Employees.Add(employee);
			}
		}

		/// <summary>
		/// Finds an employee in the department by their first name.
		/// </summary>
		/// <param name="firstName">The first name of the employee to find.</param>
		/// <returns>The employee with the specified first name, or null if not found.</returns>
		public MockEmployee FindEmployee(string firstName)
		{
			// The ordinal match is case-sensitive, so "anna" does not find "Anna"; with duplicate
			// first names the first in collection order is returned.
			return this.Employees.FirstOrDefault(e => String.Equals(e.FirstName, firstName, StringComparison.Ordinal));
		}

		/// <summary>
		/// Calculates the average salary of all employees in the department.
		/// </summary>
		/// <returns>The average salary of employees, or 0 if there are no employees.</returns>
		public decimal CalculateAverageSalary()
		{
			// The guard is needed because Average throws on an empty sequence; for salaries 3000
			// and 5000 the result is 4000.
			return this.Employees.Count == 0 ? 0 : this.Employees.Average(e => e.Salary);
		}
		#endregion
	}
}
