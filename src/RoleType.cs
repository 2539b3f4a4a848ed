namespace Jalnovik.TestTools;

/// <summary>
/// Represents different types of roles within a system or organization.
/// </summary>
public enum RoleType
{
	User = 0,
	Business = 1,
	Technical = 2
}
