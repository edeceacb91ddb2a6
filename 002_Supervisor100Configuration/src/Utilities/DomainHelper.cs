namespace Supervisor100Configuration.Utilities;

/// <summary>
/// Names of the local accounts handled by the installer.
/// </summary>
public static class DomainHelper
{
    /// <summary>
    /// Prefix of a local account: the machine name.
    /// </summary>
    public static string GetAccountPrefix()
    {
        return Environment.MachineName;
    }

    /// <summary>
    /// Account name in the form "prefix\user".
    /// </summary>
    public static string GetQualifiedUserName(string user)
    {
        return $"{GetAccountPrefix()}\\{user}";
    }
}
