using System.IO;
using System.Security;
using System.Threading.Tasks;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.SyncTaskModels;

namespace Supervisor100.Services.DorneNo.Api
{
    /// <summary>
    /// API DorneNo
    /// </summary>
    public interface ISNErpSyncApiService
    {
        /// <summary>
        /// Créer une Tâche de synchro de données DorneNo
        /// </summary>
        /// <param name="database">Base de donnees</param>
        /// <param name="datasetId">Identifiant du jeu de données</param>
        /// <param name="contentModel">Contenu du modele de données</param>
        Task<SynchroTaskModel> CreateSyncTaskAsync(string database, SecureString datasetId, string contentModel);

        /// <summary>
        /// Récupérer la tache de synchronisation
        /// </summary>
        /// <param name="database">Base de donnees</param>
        /// <param name="dataSetId">Identifiant du jeu de données</param>
        /// <param name="syncTaskId">Identifiant de synchronisation</param>
        Task<SynchroTaskModel> GetSyncTaskAsync(string database, SecureString dataSetId, string syncTaskId, bool details = false);

        /// <summary>
        /// Récupérer la tache de synchronisation
        /// </summary>
        /// <param name="database">Base de donnees</param>
        /// <param name="dataSetId">Identifiant du jeu de données</param>
        /// <param name="syncTaskId">Identifiant de synchronisation</param>
        Task<SynchroTaskModelWithErrors> GetSyncTaskWithErrorsAsync(string database, SecureString dataSetId, string syncTaskId);

        /// <summary>
        /// Téléverser un fichier .zip pour la synchronisation
        /// </summary>
        /// <param name="urlUpload">Url de téléversement</param>
        /// <param name="fileStream">Flux de donnée à téléverser</param>
        Task<bool> UploadZipFileAsync(string urlUpload, Stream fileStream);

        /// <summary>
        /// Téléverser un fichier .zip pour la synchronisation
        /// </summary>
        /// <param name="urlUpload">Url de téléversement</param>
        /// <param name="filePath">Chemin du fichier .zip à téléverser</param>
        Task<bool> UploadZipFileAsync(string urlUpload, string filePath);

        /// <summary>
        /// Mettre à jour une tâche de synchronisation
        /// </summary>
        Task<bool> UpdateSyncTaskAsync(string database, SecureString datasetId, SynchroTaskModel updateModel);

        /// <summary>
        /// Attendre la fin de la synchronisation
        /// </summary>
        /// <param name="dataSetId">Identifiant du jeu de données</param>
        /// <param name="syncTaskId">Identifiant de synchronisation</param>
        /// <param name="maxMin">Durée maximum</param>
        Task<bool> WaitForSyncCompleteAsync(string database, SecureString dataSetId, string syncTaskId, int maxMin);
    }
}
