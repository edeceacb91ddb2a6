/*
 * Profiles are numbered from 1, so a default zero value matches no named member.
 */
namespace Supervisor100.Models.TalteTixModels;

public enum UserProfile
{
    Admin = 1,
    User = 2,
    Guest = 3
}
