namespace Supervisor100.Models.TalteTixModels
{
    /// <summary>
    /// Address of a business in the portal.
    /// </summary>
    public class SxpAddressModel
    {
    }

    /// <summary>
    /// Business of the portal.
    /// </summary>
    public class SxpBusinessModel
    {
    }

    /// <summary>
    /// User invited to the portal.
    /// </summary>
    public class UserSxpModel
    {
    }

    /// <summary>
    /// Owner of a business in the portal.
    /// </summary>
    public class Owner
    {
    }

    /// <summary>
    /// Role to create in the portal.
    /// </summary>
    public class CreateRoleModel
    {
    }

    /// <summary>
    /// One permission held by a role of the portal.
    /// </summary>
    public class UserRole
    {
        public string Name { get; set; } = default!;
    }
}
