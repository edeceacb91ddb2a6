/*
 * Pairs of log identifiers and French descriptions, one pair for each setup or service step. Each
 * *_Description constant describes the identifier declared just before it. RunCmdLine passes
 * Process_InvalidParameters to LogUtility.CreateLog when no option set parses.
 */
namespace Supervisor100Configuration.Constants;

public static class ProcessConstants
{
    public const string Process_Admin = "AdminRequired";

    public const string Process_Admin_Description = "Mode administrateur";

    /// <summary>
    /// CmdLineService.RunCmdLine uses this when none of the three option sets parses; the
    /// description says the command-line parameters are incorrect.
    /// </summary>
    public const string Process_InvalidParameters = "InvalidParameters";

    public const string Process_InvalidParameters_Description = "Paramètres de ligne de commande incorrects";

    public const string Process_CreateUser = "CreateUser";

    public const string Process_CreateUser_Description = "Création d'un utilisateur";

    /// <summary>
    /// The stored identifier is ScriptAddUser, not the constant's name, so log searches must use
    /// that string.
    /// </summary>
    public const string Process_ScriptSQL = "ScriptAddUser";

    public const string Process_ScriptSQL_Description = "Création des utilisateurs Sql pour chaque base";

    public const string Process_GrantAccessService = "GrantAccessService";

    public const string Process_GrantAccessService_Description = "Attribution des droits d'ouverture de session pour l'utilisateur du service";

    public const string Process_CredentialManager = "CredentialManager";

    public const string Process_CredentialManager_Description = "Création d'une entrée dans le coffre fort du compte de service";

    public const string Process_CreateService = "CreateService";

    public const string Process_CreateService_Description = "Création du service Supervisor100";

    public const string Process_StopService = "StopService";

    public const string Process_StopService_Description = "Arrêt du service Supervisor100";

    public const string Process_DeleteService = "DeleteService";

    public const string Process_DeleteService_Description = "Suppression du service Supervisor100";

    /// <summary>
    /// The description refers to the retry settings created for the service when it fails.
    /// </summary>
    public const string Process_FailureService = "FailureService";

    public const string Process_FailureService_Description = "Création des informations de retry du service Supervisor100";

    public const string Process_StartService = "StartService";

    public const string Process_StartService_Description = "Démarrage du service Supervisor100";

    public const string Process_GrantAccessWindows = "GrantAccessWindows";

    public const string Process_GrantAccessWindows_Description = "Attribution des droits d'accès Windows pour Supervisor100";

    public const string Process_Registry = "Registry";

    public const string Process_Registry_Description = "Création des clés de registre pour Supervisor100";

    /// <summary>
    /// Its description matches Process_ScriptSQL_Description almost word for word, so only the
    /// identifier strings tell these two SQL steps apart.
    /// </summary>
    public const string Process_SqlAddUser = "SqlAddUser";

    public const string Process_SqlAddUser_Description = "Création des utilisateurs SQL pour chaque base de données";
}
