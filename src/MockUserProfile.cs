namespace Jalnovik.TestTools;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Identity;
using Jalnovik.Extensions.ComponentModel;

/// <summary>
///   Profile information about a user.
/// </summary>
[DebuggerDisplay("UserAccountId={UserAccountId}, UserProfileId={UserProfileId}, FullName={FullName}")]
public record MockUserProfile :
    IValidatableObject
{
    /// <summary>
    ///   The user account associated with this user profile.
    /// </summary>
    [JsonIgnore]
    public virtual MockUserAccount UserAccount { get; set; } = default!;

    /// <summary>
    ///   The user account that this profile's data is pertaining to.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileUserAccountId", Prompt="ProfileUserAccountIDPrompt")]
    public Guid UserAccountId { get; set; }

    /// <summary>
    ///   Primary Key and Unique ID of the user profile.
    /// </summary>
    /// <remarks>
    ///   Note:  In the likely event your application requires user account identities
    ///   beyond the lifetime of the .NET application, take care that your method for
    ///   assigning a unique ID to a user profile results in globally unique user
    ///   profile ID.  For example, different <see cref="MockUserProfile"/> objects
    ///   stored in different databases should not have overlapping user profile IDs. 
    /// </remarks>
    [Key]
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileUserProfileId", Prompt="ProfileUserProfileIdPrompt")]
    public Guid UserProfileId { get; init; }

    /// <summary>
    ///   First, given, or Christian/Personal part of the name.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileFirstName", Prompt="ProfileFirstNamePrompt")]
    [StringLength(255, MinimumLength = 2)]
    [PersonalData]
    [ProtectedPersonalData]
    public string FirstName { get; set; } = string.Empty;

    /// <summary>
    ///   Middle name, if any.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileMiddleName", Prompt="ProfileMiddleNamePrompt")]
    [StringLength(128, MinimumLength = 0)]
    [PersonalData]
    [ProtectedPersonalData]
    public string MiddleName { get; set; } = string.Empty;

    /// <summary>
    ///   Last, family, or Surname of the name.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileLastName", Prompt="ProfileLastNamePrompt")]
    [StringLength(255, MinimumLength = 2)]
    [Required(AllowEmptyStrings = false)]
    [PersonalData]
    [ProtectedPersonalData]
    public string LastName { get; set; } = string.Empty;

    /// <summary>
    ///   A "friendly" or "natural" rendering of the person's name, as a single string; computed from
    ///   the first, middle, and last names.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileFullName")]
    [StringLength(642)]
    [PersonalData]
    [ProtectedPersonalData]
    public string FullName
    {
        get => string.Join(
            separator: ' ',
            values:    new[] { FirstName, MiddleName, LastName }
            .Where(s => !string.IsNullOrEmpty(s)));
    }

    /// <summary>
    ///   Date that the individual was born.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileDateOfBirth", Prompt="ProfileDateOfBirthPrompt")]
    [DisplayFormat(DataFormatString="{0:yyyy-MM-dd}", ApplyFormatInEditMode=true)]
    [DataType(DataType.Date)]
    [PersonalData]
    [ProtectedPersonalData]
    public DateOnly? DateOfBirth { get; set; }

    /// <summary>
    ///   Gender of the user account-holder, which for most intents and
    ///   purposes will serve as a proxy/indicator for personal identity.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileGender", Prompt="ProfileGenderPrompt")]
    [PersonalData]
    [ProtectedPersonalData]
    public Sex Sex { get; set; } = Sex.NotKnown;

    /// <summary>
    ///   Nationality of the user account-holder.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileNationality", Prompt="ProfileNationalityPrompt")]
    [PersonalData]
    [ProtectedPersonalData]
    public EnumCountry Nationality { get; set; } = EnumCountry.NotKnown;

    /// <summary>
    ///   Honorific and/or title of the user account holder (e.g.: "Mr.",
    ///   "Mrs.", "Dr.", "Professor", etc.).
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileTitleName", Prompt="ProfileTitleNamePrompt")]
    [StringLength(15)]
    [PersonalData]
    [ProtectedPersonalData]
    public string TitleName { get; set; } = string.Empty;

    /// <summary>
    ///   A declaration claim of the user's self-identification, if different from
    ///   the <see cref="Sex"/> value recorded.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileGender", Prompt="ProfileGenderPrompt")]
    [StringLength(64)]
    [PersonalData]
    [ProtectedPersonalData]
    public string Gender { get; set; } = string.Empty;

    /// <summary>
    ///   A self introduction written by the user.
    /// </summary>
    [Display(ResourceType=typeof(MockDomainModels), Name="ProfileSelfIntroduction", Prompt="ProfileSelfIntroductionPrompt")]
    [StringLength(255)]
    [PersonalData]
    [ProtectedPersonalData]
    public string SelfIntroduction { get; set; } = string.Empty;

    /// <summary>
    ///   Occupation information for the user.
    /// </summary>
    public virtual MockUserProfileOccupation Occupation { get; set; } = new();

    /// <summary>
    ///   User preferences.
    /// </summary>
    public virtual MockUserProfilePreferences Preferences { get; set; } = new();

    /// <summary>
    ///   Consent the user has given, or choices the user has registered, regarding
    ///   their preferences for how their personal data will be collected and processed.
    /// </summary>
    public virtual MockUserProfileConsents Consents { get; set; } = new();

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        return [];
    }

    /// <summary>
    ///   User preferences.
    /// </summary>
    public record MockUserProfilePreferences :
        IValidatableObject
    {
        public bool RecieveNotificationsViaEmail { get; set; } = true;

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return [];
        }
    }

    /// <summary>
    ///   Consent the user has given, or choices the user has registered, regarding
    ///   their preferences for how their personal data will be collected and processed.
    /// </summary>
    public record MockUserProfileConsents
    {
        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllowCollectAndProcess", Prompt="ConsentAllowCollectAndProcessPrompt")]
        public bool AllowCollectAndProcess { get; init; } = true;

        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllowCollectAppTelemetry", Prompt="ConsentAllowCollectAppTelemetryPrompt")]
        public bool AllowCollectAppTelemetry { get; init; }

        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllowSendMarketingEmail", Prompt="ConsentAllowSendMarketingEmailPrompt")]
        public bool AllowSendMarketingEmail { get; init; }

        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllowTrackAnalyticAndMarketing", Prompt="ConsentAllowTrackAnalyticAndMarketingPrompt")]
        public bool AllowTrackAnalyticAndMarketing { get; init; }

        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllow1stPartyUsage", Prompt="ConsentAllow1stPartyUsagePrompt")]
        public bool Allow1stPartyUsage { get; init; }

        [Required]
        [Display(ResourceType=typeof(MockDomainModels), Name="ConsentAllow3rdPartyUsage", Prompt="ConsentAllow3rdPartyUsagePrompt")]
        public bool Allow3rdPartyUsage { get; init; }
    }

    /// <summary>
    ///   Occupation information for the user.
    /// </summary>
    public record MockUserProfileOccupation
    {
        /// <summary>
        ///   The job title that the individual has presently perceived responsibility for within the
        ///   <see cref="OrganizationName"/> organziation.
        /// </summary>
        [Display(ResourceType=typeof(MockDomainModels), Name="ProfileJobTitle", Prompt="ProfileJobTitlePrompt")]
        [StringLength(64)]
        [PersonalData]
        [ProtectedPersonalData]
        public string JobTitle { get; set; } = string.Empty;

        /// <summary>
        ///   Name of the organization, studio, practice group, department, project team, agency,
        ///   business, conglomerate or group that the individual is employed by or of
        ///   which the individual is principally associated within.  May also be used
        ///   when an individual is not currently working or studying.
        /// </summary>
        [Display(ResourceType=typeof(MockDomainModels), Name="ProfileOrganizationName", Prompt="ProfileOrganizationNamePrompt")]
        [StringLength(64)]
        [PersonalData]
        [ProtectedPersonalData]
        public string OrganizationName { get; set; } = string.Empty;

        /// <summary>
        ///   Subjective declarative claim of the sector or occupational category of the organization.
        /// </summary>
        [Display(ResourceType=typeof(MockDomainModels), Name="ProfileOrganizationSector", Prompt="ProfileOrganizationSectorPrompt")]
        public Sector OrganizationSector { get; set; }

        /// <summary>
        ///   Subjective declarative claim of the geographical and demographical
        ///   scope of the organization.
        /// </summary>
        [Display(ResourceType=typeof(MockDomainModels), Name="ProfileOrganizationScope", Prompt="ProfileOrganizationScopePrompt")]
        public Scope OrganizationScope { get; set; }

        /// <summary>
        ///   Country where the organization / university / practice study group primarily
        ///   conducts its business/operations/presence, or has primary claims of residence.
        /// </summary>
        [Display(ResourceType=typeof(MockDomainModels), Name="ProfileOrganizationCountry", Prompt="ProfileOrganizationCountryPrompt")]
        public EnumCountry OrganizationCountry { get; set; }
    }
}
