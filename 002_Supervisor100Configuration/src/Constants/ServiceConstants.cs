/*
 * Fixed names for the Windows service, its account, its Credential Manager target and its log
 * files.
 */
namespace Supervisor100Configuration.Constants;

public static class ServiceConstants
{
    public const string UserSupervisor100 = "ContosoSupervisor100";

    /// <summary>
    /// Internal service name, which differs from the display name below.
    /// </summary>
    public const string ServiceName = "Contoso Supervisor Service";

    public const string ServiceDisplayName = "Contoso Supervisor100 Service";
    
    public const string ServiceDescription = "Permet aux applications Contoso 100 de communiquer avec les services de facturation électronique.";

    public const string CredentialManagerSupervisorTarget = "com.contoso.contoso100.supervisorservice";

    public const string Supervisor100ErrorLogs = "Supervisor100ErrorLogs";

    /// <summary>
    /// A bare file name with no directory part.
    /// </summary>
    public const string LogConfig = "LogConfigSetup.txt";
}
