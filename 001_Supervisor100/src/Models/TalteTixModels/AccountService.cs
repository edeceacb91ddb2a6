/*
 * Defines data shapes for accounts and businesses: invitations with roles and permissions,
 * business info with product instances, subscriptions and licences, business users, invitation
 * requests, API errors and small request bodies. BusinessInfo nests a Business, an Owner and a
 * list of ProductInstance; each ProductInstance nests Subscriptions, and each Subscription nests
 * Licenses. Many string members are non-nullable yet start null through default!, so a field that
 * is never set stays null. Only RoleDetail pins its JSON names with System.Text.Json attributes,
 * and every other class takes whatever naming the serializer applies.
 */
using System.Text.Json.Serialization;

namespace Supervisor100.Models.TalteTixModels
{
    /// <summary>
    /// One invitation: who was invited, with which roles and account permissions, and a timestamp
    /// and actor for each step it can reach (expired, cancelled, failed, completed, accepted,
    /// declined, created, updated); a step that never happened stays null.
    /// </summary>
    public class AccountInvitations
    {
        /// <summary>
        /// Both the list and its elements may be null, and the list starts null rather than empty.
        /// </summary>
        public List<Roles>? Roles { get; set; } = default!;
        public string? Id { get; set; } = default!;
        public string? Email { get; set; } = default!;
        public string? Token { get; set; } = default!;
        public string? WorkflowInstanceId { get; set; } = default!;
        public string? Locale { get; set; } = default!;
        public string? SenderName { get; set; } = default!;
        public string? TransferType { get; set; } = default!;
        public string? InviteType { get; set; } = default!;
        public DateTime? ExpiresAt { get; set; } = default!;
        public DateTime? CancelledAt { get; set; } = default!;
        public DateTime? FailedAt { get; set; } = default!;
        public DateTime? CompletedAt { get; set; } = default!;
        public string? IssuedBy { get; set; } = default!;
        public DateTime? AcceptedAt { get; set; } = default!;
        public AccountPermissions? AccountPermissions { get; set; } = default!;
        public string? AcceptedBy { get; set; } = default!;
        public DateTime? CreatedAt { get; set; } = default!;
        public string? CreatedBy { get; set; } = default!;
        public DateTime? UpdatedAt { get; set; } = default!;
        public string? UpdatedBy { get; set; } = default!;
        public DateTime? DeclinedAt { get; set; } = default!;
        public string? DeclinedBy { get; set; } = default!;
    }

    /// <summary>
    /// One role grant inside a product instance. Only ProductInstanceId is non-nullable, but it too
    /// starts null until it is set.
    /// </summary>
    public class Roles
    {
        public string? BusinessId { get; set; } = default!;
        public string ProductInstanceId { get; set; } = default!;
        public string? RoleId { get; set; } = default!;
        public string? BusinessName { get; set; } = default!;
        public string? ProductCode { get; set; } = default!;
        public string? RoleName { get; set; } = default!;
        /// <summary>
        /// The nullable bools and the nullable int stay null when unset, rather than reading false
        /// or 0.
        /// </summary>
        public bool? RolePublic { get; set; } = default!;
        public int? RoleOrderWeighting { get; set; } = default!;
        public bool? RoleIsVisible { get; set; } = default!;
        public bool? RoleIsDeprecated { get; set; } = default!;
    }

    /// <summary>
    /// Each flag is a nullable bool, so null, meaning unset, stays distinct from an explicit false.
    /// </summary>
    public class AccountPermissions
    {
        public bool? CloudConnectionManagement { get; set; } = default!;
        public bool? SubscriptionManagement { get; set; } = default!;
        public bool? UserManagement { get; set; } = default!;
    }

    /// <summary>
    /// One field-level error, naming the field and its error code.
    /// </summary>
    public class ErrorDetail
    {
        public string Field { get; set; } = default!;
        public string Code { get; set; } = default!;
    }

    /// <summary>
    /// A top-level error code with optional per-field details; Details has no initialiser, so it is
    /// null until assigned.
    /// </summary>
    public class ApiError
    {
        public string Code { get; set; } = default!;
        public List<ErrorDetail>? Details { get; set; }
    }

    /// <summary>
    /// Ties an account id to its business, its owner and its product instances.
    /// </summary>
    public class BusinessInfo
    {
        public string AccountId { get; set; } = default!;
        public Business Business { get; set; } 
        public Owner? Owner { get; set; } = default!;
        public List<ProductInstance>? ProductInstances { get; set; }
    }

    public class Business
    {
        public string Id { get; set; } = default!;
        public string Name { get; set; } = default!;
        public string DisplayName { get; set; } = default!;
        public string Telephone { get; set; } = default!;
        public string Mobile { get; set; } = default!;
        public string Website { get; set; } = default!;
        public string AccountId { get; set; } = default!;
        public string ExternalSource { get; set; } = default!;
        public string ExternalId { get; set; } = default!;
        public string RegistrationNumber { get; set; } = default!;
        public string TaxNumber { get; set; } = default!;
        public string RegisteredCountry { get; set; } = default!;
        public string RegisteredLocation { get; set; } = default!;
        public string TemplateId { get; set; } = default!;
        public string BusinessTypeCode { get; set; } = default!;
        public string CountryCode { get; set; } = default!;
        public string Identifier { get; set; } = default!;
        /// <summary>
        /// IsAccountant is a plain bool, so it reads false when unset.
        /// </summary>
        public bool IsAccountant { get; set; }
        /// <summary>
        /// Typed as object, this member takes whatever value a deserializer or a caller puts in it,
        /// with no fixed shape.
        /// </summary>
        public object RelatedAccountants { get; set; } = default!;
        public List<SxpAddressModel>? Addresses { get; set; } = default!;
        /// <summary>
        /// CreatedAt is a non-nullable DateTime, so default! gives DateTime.MinValue here, not
        /// null.
        /// </summary>
        public DateTime CreatedAt { get; set; } = default!;
    }

    /// <summary>
    /// Links a user to an identity provider by provider id, provider type and principal id.
    /// </summary>
    public class UserAuth
    {
        public string ProviderId { get; set; } = default!;
        public string ProviderType { get; set; } = default!;
        public string PrincipalId { get; set; } = default!;
        public DateTime? CreatedAt { get; set; } = default!;
    }

    /// <summary>
    /// One product instance belonging to an account and a tenant, with its status, trial and expiry
    /// flags, an optional expiry date and launch URL, and its subscriptions.
    /// </summary>
    public class ProductInstance
    {
        public string Id { get; set; } = default!;
        public string AccountId { get; set; } = default!;
        public string TenantId { get; set; } = default!;
        public string ProductCode { get; set; } = default!;
        public string Status { get; set; } = default!;
        /// <summary>
        /// IsTrial and IsExpired are stored values; nothing here computes them from ExpiresAt.
        /// </summary>
        public bool IsTrial { get; set; }
        public bool IsExpired { get; set; }
        public DateTime? ExpiresAt { get; set; } = default!;
        public DateTime? CreatedAt { get; set; } = default!;
        public List<Subscription>? Subscriptions { get; set; } = default!;
        public string? LaunchUrl { get; set; } = default!;
    }

    /// <summary>
    /// A subscription managed by an account, with back-office references, trial and expiry flags
    /// and its licences. Its ExpiresAt and CreatedAt are non-nullable, so an unset value reads
    /// DateTime.MinValue.
    /// </summary>
    public class Subscription
    {
        public string Id { get; set; } = default!;
        public string ManagingAccountId { get; set; } = default!;
        public string SubscriptionId { get; set; } = default!;
        public string Status { get; set; } = default!;
        public string BackOfficeId { get; set; } = default!;
        public string BackOfficeSource { get; set; } = default!;
        public string BackOfficeSalesPartner { get; set; } = default!;
        public bool IsTrial { get; set; }
        public bool IsExpired { get; set; }
        public DateTime ExpiresAt { get; set; } = default!;
        public DateTime CreatedAt { get; set; } = default!;
        public List<License>? Licenses { get; set; } = default!;
    }

    /// <summary>
    /// One licence for a product code and a licence type, with the same stored trial and expiry
    /// flags that its parent types carry.
    /// </summary>
    public class License
    {
        public string Id { get; set; } = default!;
        public string ProductCode { get; set; } = default!;
        public string ProductLicenseType { get; set; } = default!;
        public DateTime ExpiresAt { get; set; } = default!;
        public bool IsTrial { get; set; }
        public bool IsExpired { get; set; }
        public DateTime CreatedAt { get; set; } = default!;
    }

    /// <summary>
    /// Pairs one SxpBusinessModel with one SxpAddressModel, and both references start null until
    /// they are set.
    /// </summary>
    public class SxpCompanyModel
    {
        public SxpBusinessModel SxpBusinessModel { get; set; } = default!;
        public SxpAddressModel SxpAddressModel { get; set; } = default!;
    }

    /// <summary>
    /// A user of a business, keyed by the UserId and BusinessId Guids, with names, initials,
    /// locale, an external reference, role names and audit fields.
    /// </summary>
    public class BusinessUser
    {
        public Guid UserId { get; set; }
        public Guid BusinessId { get; set; }
        public string Email { get; set; } = default!;
        public string FirstName { get; set; } = default!;
        public string LastName { get; set; } = default!;
        public string Initials { get; set; } = default!;
        public string Locale { get; set; } = default!;
        public string ExternalId { get; set; } = default!;
        public string ExternalSource { get; set; } = default!;
        public List<string> Roles { get; set; } = default!;
        /// <summary>
        /// CreatedAt is non-nullable while UpdatedAt is nullable, so a user that was never updated
        /// can carry null there.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; } = default!;
        public DateTime? UpdatedAt { get; set; }
        public string UpdatedBy { get; set; } = default!;

    }

    public class RolesPayload
    {
        public List<CreateRoleModel> RolesAdded { get; set; } = default!; // List des roles a ajouter
    }

    /// <summary>
    /// Holds the inputs for inviting one user, where prot_Guid may be left null.
    /// </summary>
    public class ParametersBody
    {
        public string mailToInvite { get; set; } = default!; //mail de l'utilisateur invité
        public int profil { get; set; } = default!;  // profil de l'utilisateur
        public string? prot_Guid { get; set; } = default!;
    }

    /// <summary>
    /// Carries only the email address of the user to unlink.
    /// </summary>
    public class ParameterBody
    {
        public string mailToUnlink { get; set; } = default!;
    }

    /// <summary>
    /// A role to grant, tying a role name to a product instance, product code, tenant and business,
    /// all as strings.
    /// </summary>
    public class Role
    {
        public string ProductInstanceId { get; set; } = default!;
        public string RoleName { get; set; } = default!;
        public string ProductCode { get; set; } = default!;
        public string TenantId { get; set; } = default!;
        public string BusinessId { get; set; } = default!;
    }

    /// <summary>
    /// Asks for an invitation issued by IssuedBy for one email address with the listed roles. Roles
    /// has no initialiser and stays null unless it is set.
    /// </summary>
    public class InvitationRequest
    {
        public string IssuedBy { get; set; } = default!;
        public string? Email { get; set; } = default!; // Mail utilisateur
        /// <summary>
        /// AutoAccept is a plain bool, so it is false unless it is set.
        /// </summary>
        public bool AutoAccept { get; set; } = default!;
        public List<Role>? Roles { get; set; }
    }

    /// <summary>
    /// A per-user record holding an invitation value, an email address and a Copilot value, each
    /// nullable; PROT_Copilot is a short, not a bool.
    /// </summary>
    public class ListUsersProtection
    {
        public int? PROT_InvitationSxp { get; set; }
        public string? PROT_EMail { get; set; }
        public short? PROT_Copilot { get; set; }
    }

    /// <summary>
    /// One permission, identified only by its name.
    /// </summary>
    public class Permission
    {
        public string Name { get; set; } = default!;
    }

    /// <summary>
    /// Carries the permissions as one string rather than a list of Permission objects, along with
    /// the target user's email address and a base type.
    /// </summary>
    public class PermissionsPayload
    {
        public string Permissions { get; set; } = default!;
        public string UserMail { get; set; } = default!;
        public string TypeBase { get; set; } = default!;
    }

    /// <summary>
    /// Each JsonPropertyName pins the JSON name to its exact Pascal-case spelling, so
    /// System.Text.Json reads and writes those names even when a camel-case naming policy is set.
    /// </summary>
    public class RoleDetail
    {
        [JsonPropertyName("ProductCode")]
        public string? ProductCode { get; set; }

        [JsonPropertyName("AccountId")]
        public string? AccountId { get; set; }

        [JsonPropertyName("BusinessId")]
        public string? BusinessId { get; set; }

        [JsonPropertyName("ProductInstanceId")]
        public string? ProductInstanceId { get; set; }

        [JsonPropertyName("TenantId")]
        public string? TenantId { get; set; }
    }
}
