/*
 * Maps process ids to the French descriptions that LogUtility writes next to each logged error.
 * The map is a fixed in-memory table that is searched linearly and built once, when the class is
 * first used.
 */
namespace Supervisor100Configuration.Logs;

/// <summary>
/// Switch of description by process id
/// </summary>
public static class ProcessDescriptions
{
    /// <summary>
    /// One row of the table. Both properties are required, so every entry must set an Id and a
    /// Description when it is constructed.
    /// </summary>
    public class ProcessItem
    {
        public required string Id { get; set; }
        public required string Description { get; set; }
    }

    /// <summary>
    /// Fourteen entries keyed by exact id strings. An id missing from this table still gets logged,
    /// but with an empty description.
    /// </summary>
    private static ProcessItem[] items =
    [
        new ProcessItem() { Id = "AdminRequired", Description = "Mode administrateur" },
        new ProcessItem() { Id = "InvalidParameters", Description = "Paramètres de ligne de commande incorrects" },
        new ProcessItem() { Id = "CreateUser", Description = "Création d'un utilisateur" },
        new ProcessItem() { Id = "ScriptAddUser", Description = "Création des utilisateurs Sql pour chaque base" },
        new ProcessItem() { Id = "GrantAccessService", Description = "Attribution des droits d'ouverture de session pour l'utilisateur du service" },
        new ProcessItem() { Id = "CredentialManager", Description = "Création d'une entrée dans le coffre fort du compte de service" },
        new ProcessItem() { Id = "CreateService", Description = "Création du service Supervisor100" },
        new ProcessItem() { Id = "StopService", Description = "Arrêt du service Supervisor100" },
        new ProcessItem() { Id = "DeleteService", Description = "Suppression du service Supervisor100" },
        new ProcessItem() { Id = "StartService", Description = "Démarrage du service Supervisor100" },
        new ProcessItem() { Id = "FailureService", Description = "Création des informations de retry du service Supervisor100" },
        new ProcessItem() { Id = "GrantAccessWindows", Description = "Attribution des droits d'accès Windows pour Supervisor100" },
        new ProcessItem() { Id = "SqlAddUser", Description = "Création des utilisateurs SQL pour chaque base de données" },
        new ProcessItem() { Id = "Registry", Description = "Création des clés de registre pour Supervisor100" }
    ];

    /// <summary>
    /// Get the description of a process by its id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetDescriptionById(string id)
    {
        // Scans in table order, so if an id were duplicated the first row would win.
        foreach (var item in items)
        {
            // Ordinal, case-sensitive equality: "createuser" does not match "CreateUser". A null
            // id matches no row, because every entry sets a non-null Id.
            if (item.Id == id)
                return item.Description;
        }

        // Unknown, misspelled or null ids fall through to an empty string instead of throwing, so
        // the description lookup itself cannot make logging fail.
        return "";
    }
}
