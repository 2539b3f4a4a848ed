/*
 * Extends the Identity user with a Guid key, an account status that starts as Temporary, and a
 * link to a profile. Email, UserName and PhoneNumber are overridden as non-null strings that
 * default to empty, with length limits and display labels taken from MockDomainModels resources.
 * The phone pattern allows an optional plus sign followed by 1 to 12 digits, so "+441234567890"
 * passes and a 13-digit number fails. The empty default passes the pattern check. Validate always
 * returns an empty set, so only the attribute checks can report errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using Microsoft.AspNetCore.Identity;

namespace Jalnovik.TestTools;

/// <summary>
/// Represents the user account.
/// </summary>
[DebuggerDisplay("UserAccountId={Id}, UserName={UserName}, Email={Email}")]
public class MockUserAccount : IdentityUser<Guid>, IValidatableObject
{
    /// <summary>
    /// Current user account status.
    /// </summary>
    public UserAccountStatus Status { get; set; } = UserAccountStatus.Temporary;

    //// User Profile
    [ForeignKey(nameof(UserProfile))]
    public Guid MockUserProfileId { get; set; }

    /// <summary>
    /// Declared virtual so EF Core lazy-loading proxies can override it. It stays null until it is
    /// loaded or assigned.
    /// </summary>
    public virtual MockUserProfile? UserProfile { get; set; }

    /// <summary>
    /// Gets the email address associated with the user.
    /// </summary>
    [Display(ResourceType = typeof(MockDomainModels), Name = nameof(MockDomainModels.AccountEmailAddress), Prompt = nameof(MockDomainModels.AccountEmailAddressPrompt))]
    [MaxLength(254)]
    public override string Email { get; set; } = string.Empty;

    /// <summary>
    /// Gets the username associated with the user account.
    /// </summary>
    [Display(ResourceType = typeof(MockDomainModels), Name = nameof(MockDomainModels.AccountUsername), Prompt = nameof(MockDomainModels.AccountUsernamePrompt))]
    [MaxLength(64)]
    public override string UserName { get; set; } = string.Empty;

    //// Properties

    /// <summary>
    /// Gets or sets the phone number of the user.
    /// </summary>
    [Display(ResourceType = typeof(MockDomainModels), Name = nameof(MockDomainModels.AccountPhoneNumber), Prompt = nameof(MockDomainModels.AccountPhoneNumberPrompt))]
    [MaxLength(15), RegularExpression("^(\\+?\\d{1,12})$", ErrorMessage = "PhoneNumberInvalid")]
    public override string PhoneNumber { get; set; } = string.Empty;

    /// <summary>
    /// Defines the current user's account status.
    /// </summary>
    public enum UserAccountStatus
    {
        /// <summary>
        /// Zero is the enum default and matches the Temporary initializer above. The other states
        /// fall into the bands 101–103, 201–202 and 301, and these numbers are what EF Core stores
        /// by default.
        /// </summary>
        Temporary = 0,
        Active = 101,
        Guest = 102,
        AccountPasswordGotReset = 103,
        Disabled = 201,
        RequestDeletion = 202,
        Ban = 301
    }

    /// <summary>
    /// Validates the user account.
    /// </summary>
    /// <param name="validationContext">Validation context.</param>
    /// <returns>A collection of validation results.</returns>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) => [];
}
