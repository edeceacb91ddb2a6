/*
 * Runs the queries of the supervisor on one database at a time. Every call opens its own
 * connection from the configured provider factory, runs one parameterized command, and disposes
 * both before returning. QueryAsync reads all rows through a mapping delegate, and ExecuteAsync
 * returns the affected row count. These two helpers carry the task queue, settings, notification,
 * user and invoice members. Settings can be stored crypted with AES under a key derived from the
 * worker's settings secret. The members at the end of the class throw NotSupportedException
 * instead of running SQL.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Npgsql;
using Supervisor100.Configuration;
using Supervisor100.Enums;
using Supervisor100.Models;
using Supervisor100.Models.Common;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.EReportingApiModels;
using Supervisor100.Models.Sage100Models;
using Supervisor100.Models.Sage100NotificationQueueModels;
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Resources;
using Supervisor100Configuration.Extensions;

namespace Supervisor100.Services
{
    /// <summary>
    /// Runs the SQL of SqlResources on the company databases, through the DbProviderFactory that the
    /// worker settings name; the database name fills the connection-string template.
    /// </summary>
    public class SqlQueryService : ISqlQueryService
    {
        private readonly IWorkerConfiguration _workerConfiguration;
        /// <summary>
        /// Chosen once in the constructor from DbProviderName; every connection of this instance
        /// comes from it.
        /// </summary>
        private readonly DbProviderFactory _factory;

        public SqlQueryService(IWorkerConfiguration workerConfiguration)
        {
            _workerConfiguration = workerConfiguration;
            // Both provider names are registered before the lookup, so DbProviderName may name
            // either. Any other name makes GetFactory throw and the constructor fail.
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
            DbProviderFactories.RegisterFactory("Npgsql", NpgsqlFactory.Instance);
            _factory = DbProviderFactories.GetFactory(workerConfiguration.DbProviderName);
        }

        /// <summary>
        /// The databases of the catalogue that hold a task queue.
        /// </summary>
        public async Task<IEnumerable<Company>> GetEInvoicingDatabasesAsync(CancellationToken stoppingToken = default)
        {
            // Database names come from column 0 of the catalogue query, run on the catalogue
            // database.
            var names = await QueryAsync(_workerConfiguration.CatalogDatabase, SqlResources.SqlAllDatabasesNotSystemAndHaveRights, r => r.GetString(0), stoppingToken);
            var companies = new List<Company>();
            foreach (string name in names)
            {
                // Each database is probed on its own connection for a table named taskqueue. No
                // row gives 0 through FirstOrDefault, so the database is left out. An exception on
                // any database makes the whole call throw.
                var tables = await QueryAsync(name, SqlResources.SQLSelectEServices, r => Convert.ToInt32(r.GetValue(0)), stoppingToken, ("tableName", "taskqueue"));
                if (tables.FirstOrDefault() > 0)
                    companies.Add(new Company { Database = name });
            }
            return companies;
        }

        /// <summary>
        /// The due tasks, in queue order, less those already running.
        /// </summary>
        public async Task<IEnumerable<CommonTaskQueue>> GetListTaskAsync(string database, List<int> ordersRunningOrSync, List<Tuple<string, int>> ordersRunningSyncByDomain)
        {
            // Columns: 0 the order, 1 the task id, 2 the optional parameters and 3 the execution
            // date. The SQL receives the current UTC time as @now.
            var tasks = await QueryAsync(database, SqlResources.SqlGetTask, r => new CommonTaskQueue
            {
                CompanyId = database,
                Order = Convert.ToInt32(r.GetValue(0)),
                TaskId = r.GetString(1),
                Parameters = r.IsDBNull(2) ? null : r.GetString(2),
                ExecutionDate = r.GetDateTime(3)
            }, default, ("now", DateTime.UtcNow));
            // Rows whose Order is in ordersRunningOrSync are dropped. With the empty lists that
            // MasterService passes, every due row is kept.
            return tasks.Where(t => !ordersRunningOrSync.Contains(t.Order)).ToList();
        }

        public Task DeleteTaskAsync(string database, int order)
        {
            // Order is the key of a queue row: the same value is used for the status update below.
            return ExecuteAsync(database, SqlResources.SqlDeleteTask, default, ("order", order));
        }

        public Task UpdateTaskAsync(string database, CommonTaskStatusEvent statusEvent, int order)
        {
            // The status event enum is sent as a short.
            return ExecuteAsync(database, SqlResources.SqlUpdateTask, default, ("statusEvent", (short)statusEvent), ("order", order));
        }

        /// <summary>
        /// Parameters of the first waiting task with this id.
        /// </summary>
        public async Task<string> GetTaskQueueParameters(string database, string sqlconstant)
        {
            // The first row's value, or null when no waiting task matches or its parameters are
            // null.
            var parameters = await QueryAsync(database, SqlResources.SqlGetTaskQueueParameters, r => r.IsDBNull(0) ? null : r.GetString(0), default, ("taskId", sqlconstant), ("now", DateTime.UtcNow));
            return parameters.FirstOrDefault();
        }

        public async Task<string> GetSettingsAsync(string database, string key, string azureServerName = null, string azureDatabaseName = null)
        {
            // Null when the key has no row or its value is null.
            var values = await QueryAsync(database, SqlResources.SqlGetSettings, r => r.IsDBNull(0) ? null : r.GetString(0), default, ("key", key));
            return values.FirstOrDefault();
        }

        public Task SetSettingsAsync(string database, string key, string value)
        {
            return ExecuteAsync(database, SqlResources.SqlSetSettings, default, ("key", key), ("value", value));
        }

        /// <summary>
        /// A crypted setting is the Base64 of a random IV followed by the AES-256-CBC ciphertext of
        /// the UTF-8 value; the key is the SHA-256 of the settings secret. Null when it is not set.
        /// </summary>
        public async Task<SecureString> GetSettingsCryptedAsync(string database, string key)
        {
            // Nothing stored gives a null SecureString instead of an exception.
            string stored = await GetSettingsAsync(database, key);
            if (string.IsNullOrEmpty(stored))
                return null;
            // Bytes 0 to 15 are the IV and the rest is the ciphertext. A value that is not Base64
            // throws FormatException, and a wrong key or damaged data may throw
            // CryptographicException from the padding check.
            byte[] data = Convert.FromBase64String(stored);
            using Aes aes = Aes.Create();
            // SHA-256 yields 32 bytes, which selects AES-256.
            aes.Key = _workerConfiguration.SettingsSecret.HashSha256();
            byte[] plain = aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
            return Encoding.UTF8.GetString(plain).ToSecureString();
        }

        public Task SetSettingsCryptedAsync(string database, string key, SecureString value)
        {
            // Delegates without a cancellation token.
            return SetSettingsCryptedOnceAsync(database, key, value);
        }

        public async Task SetSettingsCryptedOnceAsync(string database, string key, SecureString value, CancellationToken cancellationToken = default)
        {
            using Aes aes = Aes.Create();
            aes.Key = _workerConfiguration.SettingsSecret.HashSha256();
            // A new random IV on every write, so storing the same value twice gives different
            // text.
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value.ToUnsecureString() ?? ""), aes.IV);
            // The IV is put in front of the ciphertext, the layout that GetSettingsCryptedAsync
            // splits at byte 16.
            await ExecuteAsync(database, SqlResources.SqlSetSettings, cancellationToken, ("key", key), ("value", Convert.ToBase64String(aes.IV.Concat(cipher).ToArray())));
        }

        /// <summary>
        /// Adds a notification for the accounting program; with updateIfExist, a notification with
        /// the same id is updated instead when there is one.
        /// </summary>
        public async Task AddNotificationQueueAsync(string database, Sage100SqlNotificationQueue sage100SqlNotificationQueue, bool updateIfExist = false, CancellationToken stoppingToken = default, string azureServerName = null, string azureDatabaseName = null)
        {
            // One parameter array serves both the update and the insert, so both statements see
            // the same values.
            var n = sage100SqlNotificationQueue;
            (string, object?)[] parameters =
            [
                ("creationDate", n.CreationDate == default ? DateTime.UtcNow : n.CreationDate),
                ("isAction", (short)(n.IsAction ? 1 : 0)),
                ("notifId", n.NotifId),
                ("parameters", n.Parameters),
                ("status", n.Status),
                ("domain", n.Domain)
            ];
            // The insert runs when updateIfExist is false or when the update changed no row.
            if (updateIfExist && await ExecuteAsync(database, SqlResources.ResourceManager.GetString("SqlUpdateNotificationQueueNotifId"), stoppingToken, parameters) > 0)
                return;
            await ExecuteAsync(database, SqlResources.SqlAddNotificationQueue, stoppingToken, parameters);
        }

        public Task UpdateUserInvitation(string database, string userEmail, int idProtUserInvit, int idProtCopilot = 1)
        {
            // The copilot id is sent as a short; it is 1 when the caller omits it.
            return ExecuteAsync(database, SqlResources.ResourceManager.GetString("SqlUpdateUserInvitation"), default, ("userEmail", userEmail), ("invitation", idProtUserInvit), ("copilot", (short)idProtCopilot));
        }

        public async Task<string> GetSXPRoleName(string database, string userEmail)
        {
            // The first role found for the email, or null when there is none.
            var roles = await QueryAsync(database, SqlResources.ResourceManager.GetString("SqlGetSXPRoleName"), r => r.IsDBNull(0) ? null : r.GetString(0), default, ("userEmail", userEmail));
            return roles.FirstOrDefault();
        }

        /// <summary>
        /// Clears the user's role update flag once the role of the portal matches.
        /// </summary>
        public Task UpdateUserFlag(string database, string userEmail, string typeBase)
        {
            // Only the email reaches the SQL.
            return ExecuteAsync(database, SqlResources.ResourceManager.GetString("SqlUpdateUserFlag"), default, ("userEmail", userEmail));
        }

        public async Task UpdateInvoicesStatusAndCommentAsync(string database, List<(string snId, Sage100InvoiceStatus, string)> documentsSN, CancellationToken stoppingToken = default)
        {
            // One connection and one statement per document, with no transaction. A failure midway
            // keeps the updates made so far, and the status is sent as an int.
            foreach (var (piece, status, comment) in documentsSN)
                await ExecuteAsync(database, SqlResources.SqlUpdateStatusCommentEcDocDn, stoppingToken, ("piece", piece), ("status", (int)status), ("comment", comment));
        }

        public async Task<(string siren, string siret, string defaultVatId)> SqlGetCompanyInfoAsync(string database)
        {
            // GetString throws on a NULL column. With no row, the result is the default tuple with
            // three nulls.
            var companies = await QueryAsync(database, SqlResources.SqlGetCompanyIdentifiers_Company, r => (r.GetString(0), r.GetString(1), r.GetString(2)));
            return companies.FirstOrDefault();
        }

        private async Task<DbConnection> OpenAsync(string database, CancellationToken cancellationToken)
        {
            DbConnection connection = _factory.CreateConnection()!;
            // The database name replaces {0} in the connection-string template of the worker
            // settings.
            connection.ConnectionString = string.Format(_workerConfiguration.ConnectionString, database);
            await connection.OpenAsync(cancellationToken);
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, (string name, object? value)[] parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var (name, value) in parameters)
            {
                DbParameter parameter = command.CreateParameter();
                // Every parameter name gets the @ prefix that the resource SQL refers to.
                parameter.ParameterName = "@" + name;
                // A null value is sent as DBNull.Value, since a provider rejects a parameter whose
                // Value is null.
                parameter.Value = value ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private async Task<int> ExecuteAsync(string database, string sql, CancellationToken cancellationToken, params (string name, object? value)[] parameters)
        {
            // The connection and command are disposed when the call returns, even on failure.
            await using DbConnection connection = await OpenAsync(database, cancellationToken);
            await using DbCommand command = CreateCommand(connection, sql, parameters);
            return await command.ExecuteNonQueryAsync(cancellationToken);
        }

        private async Task<List<T>> QueryAsync<T>(string database, string sql, Func<DbDataReader, T> read, CancellationToken cancellationToken = default, params (string name, object? value)[] parameters)
        {
            await using DbConnection connection = await OpenAsync(database, cancellationToken);
            await using DbCommand command = CreateCommand(connection, sql, parameters);
            await using DbDataReader reader = await command.ExecuteReaderAsync(cancellationToken);
            var rows = new List<T>();
            // All rows are read into the list before the connection closes, so callers receive
            // materialized results.
            while (await reader.ReadAsync(cancellationToken))
                rows.Add(read(reader));
            return rows;
        }

        // Members that nothing in the program calls.
        public Task<SecureString> GetSigningKeyAsync(string database, CancellationToken stoppingToken) => throw new NotSupportedException();
        /// <summary>
        /// Like the members around it, this throws NotSupportedException on every call and touches
        /// no database.
        /// </summary>
        public Task<SecureString> GetApiKeyAsync(string database, CancellationToken stoppingToken) => throw new NotSupportedException();
        public Task SetSigningKeyAsync(string database, SecureString signingKey) => throw new NotSupportedException();
        public Task SetApiKeyAsync(string database, SecureString apiKey) => throw new NotSupportedException();
        public Task<CompanyInfoModel> GetCompanyInfoAsync(string database, CancellationToken stoppingToken) => throw new NotSupportedException();
        /// <summary>
        /// Of the notification queue members, only AddNotificationQueueAsync runs SQL; reading or
        /// deleting a notification throws.
        /// </summary>
        public Task<Sage100SqlNotificationQueue> GetNotificationQueueFromOrderAsync(string database, int order) => throw new NotSupportedException();
        public Task DeleteFileFromFilestreamAsync(string database, string streamId) => throw new NotSupportedException();
        public Task DeleteNotificationQueueAsync(string database, int order) => throw new NotSupportedException();
        public Task DeleteNotificationQueueAsync(string database, string notifId, string azureServerName, string azureDatabaseName) => throw new NotSupportedException();
        /// <summary>
        /// Unlike the Order-based DeleteTaskAsync above, this taskId overload has no SQL and
        /// throws.
        /// </summary>
        public Task DeleteTaskAsync(string database, string taskId) => throw new NotSupportedException();
        /// <summary>
        /// Adding a task throws. Of the task-queue members, only listing, reading parameters,
        /// deleting by order and setting a status event run SQL.
        /// </summary>
        public Task AddTaskAsync(string database, CommonTaskQueue taskQueue) => throw new NotSupportedException();
        /// <summary>
        /// Only the status-event overload of UpdateTaskAsync reaches the database; this date
        /// overload and the retry-count one below throw.
        /// </summary>
        public Task UpdateTaskAsync(string database, DateTime executionDate, int order) => throw new NotSupportedException();
        public Task UpdateTaskAsync(string database, int retryCount, int order) => throw new NotSupportedException();
        public Task UpdateOtherTaskStatusEventFromTaskId(string database, string taskId, CommonTaskStatusEvent statusEvent, int order) => throw new NotSupportedException();
        public Task UpdateAllTaskWithStatusEventAndRetryCountFromTaskId(string database, string taskId, CommonTaskStatusEvent statusEvent, int RetryCount) => throw new NotSupportedException();
        public Task UpdateStatusEventRetryCountNull(string database) => throw new NotSupportedException();
        public Task AddDatabaseEventsAsync(string database) => throw new NotSupportedException();
        /// <summary>
        /// A single task cannot be read by Order here; tasks are only read as the list of
        /// GetListTaskAsync.
        /// </summary>
        public Task<CommonTaskQueue> GetTaskByOrderAsync(string database, int Order) => throw new NotSupportedException();
        /// <summary>
        /// Both filestream members, the write here and the read below, throw NotSupportedException.
        /// </summary>
        public Task<string> AddFileToFilestreamAsync(string database, string name, Stream stream, CancellationToken stoppingToken, string azureServerName, string azureDatabaseName) => throw new NotSupportedException();
        public Task<string> FromFileStreamAsync(string database, string streamId) => throw new NotSupportedException();
        public Task DeleteTaskQueueFromOrderCascadeAsync(string database, int order) => throw new NotSupportedException();
        public Task<int> GetPrimaryKeyFromCompteTErpKeyAsync(string database, string erpKey) => throw new NotSupportedException();
        public Task<int> GetPrimaryKeyFromContactTErpKeyAsync(string database, string erpKey) => throw new NotSupportedException();
        public Task<string> GetContactTErpKeyInDatabaseAsync(string database, string companyErpKey) => throw new NotSupportedException();
        public Task<IEnumerable<CompanySyncModel>> GetListThirdPartyDateModifAsync(string database, DateTime? modificationTime, string parentCompanyErpKey, int cbMarq) => throw new NotSupportedException();
        public Task<IEnumerable<CompanySyncModel>> GetListThirdPartyDateCreatedAsync(string database, DateTime? creationTime, string parentCompanyErpKey, int cbMarq) => throw new NotSupportedException();
        public Task<IEnumerable<CompanySyncModel>> GetListThirdPartyTiersContactTDateModifAsync(string database, DateTime? modificationTimeTiers, DateTime? modificationTimeContactTiers, string parentCompanyErpKey, int cbMarq) => throw new NotSupportedException();
        public Task<IEnumerable<Sage100SyncSendingDocumentsModel>> GetListInvoicesAsync(string database, DateTime? executionDate1, DateTime? executionDate2) => throw new NotSupportedException();
        public Task<IEnumerable<CommonTaskQueue>> GetListTaskQueueInvoicesAsync(string database, DateTime? executionDate1, DateTime? executionDate2) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> GetListContactTiersAsync(string database, DateTime? modificationTime, int cbMarq) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> GetListContactDossierAsync(string database, DateTime? modificationTime, string parentCompanyErpKey, int cbMarq) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersCompanyChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersForTiersCreatedChunkAsync(string database, DateTime? creationTiersTime, int cbMarqContact) => throw new NotSupportedException();
        public Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersAsync(string database, DateTime? modificationTimeContact, DateTime? modificationTimeTiers, int cbMarqTiers) => throw new NotSupportedException();
        public Task<DateTime?> SqlGetDateCreationTiersUtcFromDateModifUtcAsync(string database, DateTime? creationTiersTime) => throw new NotSupportedException();
        public Task<IEnumerable<Tuple<int, int>>> SqlGetCountListContactTiersChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact) => throw new NotSupportedException();
        public Task UpdateTaskQueueInvoicesStatusAsync(string database, InvoiceSendingStatus status, DateTime? executionDate1, DateTime? executionDate2) => throw new NotSupportedException();
        public Task DeleteTaskQueueInvoicesStatusAsync(string database, InvoiceSendingStatus status) => throw new NotSupportedException();
        /// <summary>
        /// Deleting a setting throws; settings are only read and written through the key-based SQL
        /// of GetSettingsAsync and SetSettingsAsync.
        /// </summary>
        public Task DeleteSettingsAsync(string database, string key) => throw new NotSupportedException();
        public Task<CompanySyncModel> GetCompanyAsync(string database) => throw new NotSupportedException();
        public Task<SxpCompanyModel> GetDossierSxpAsync(string database) => throw new NotSupportedException();
        public Task<List<Sage100SqlNotificationQueue>> GetNotifByTestIdAsync(string database, int testId) => throw new NotSupportedException();
        public Task SqlUpdateStatusECDocDnAsync(string database, string snId, string erpKey, string statut, SNReceivingStatusInvoiceAttributes receivingStatusInvoice) => throw new NotSupportedException();
        public Task<Sage100InvoiceStatus> GetStatusECDocDnAsync(string database, string doPiece, string snId) => throw new NotSupportedException();
        public Task<int> GetDoTypeFromDoPieceInvoiceAsync(string database, string doPiece) => throw new NotSupportedException();
        public Task<string> GetIntituleMotifRefusFromCode(string database, string CodeMotif) => throw new NotSupportedException();
        /// <summary>
        /// The invoice id update here and the list version below throw; invoice rows are changed
        /// only through UpdateInvoicesStatusAndCommentAsync.
        /// </summary>
        public Task UpdateInvoiceIdSNAsync(string database, string erpKey, string snId, InvoiceDomaine invoiceDomaine) => throw new NotSupportedException();
        public Task UpdateInvoiceListIdSNAsync(string database, List<(string erpKey, string snId)> documents, CancellationToken stoppingToken) => throw new NotSupportedException();
        public Task UpdateInvoiceStatusAndCommentAsync(string database, string erpKey, Sage100InvoiceStatus invoiceStatus, string commentInvoice) => throw new NotSupportedException();
        public Task UpdatePROT_RoleSxp(string database, string userEmail, string roleName) => throw new NotSupportedException();
        public Task<List<ListUsersProtection>> GetListUser(string database) => throw new NotSupportedException();
        public Task UpdateInvoiceStatusAndOtherFieldsAsync(string database, string snId, Sage100MotifRefusModel sage100MotifRefusModel) => throw new NotSupportedException();
        public Task InsertTaskQueueInvoicesSyncAsync(string database, List<int> invoicesOrder) => throw new NotSupportedException();
        public Task DeleteTaskQueueInvoicesOrderAsync(string database) => throw new NotSupportedException();
        public Task<string[]> GetListDocIdSnEmptyAsync(string database, CancellationToken stoppingToken) => throw new NotSupportedException();
        public Task<string> GetBaseCurrencyAsync(string database) => throw new NotSupportedException();
        public Task ConfigureSynchroAsync(string database) => throw new NotSupportedException();
        public Task<List<SNPaymentAppliedModel>> GetListPaymentApplied(string database, DateTime? dateModification, int cbMarq) => throw new NotSupportedException();
        public Task<List<SNPaymentModel>> GetListPayment(string database, DateTime? dateModification, int cbMarq) => throw new NotSupportedException();
        public Task UpdatePaymentStatusAsync(string database, List<SNPaymentAppliedModel> paymentsApplied) => throw new NotSupportedException();
        public Task DeletePaymentDeleteTrackingAsync(string database, List<SNPaymentAppliedModel> paymentsApplied) => throw new NotSupportedException();
        public Task UpdateLinkedInvoiceEntitiesDateModification(string database, DateTime dateModificationUTC, string erpKey) => throw new NotSupportedException();
        public Task CreateNewSyncDatabase(string database, DateTime executionDateUTC) => throw new NotSupportedException();
        public Task<List<Sage100SyncSendingDocumentsModel>> GetListInvoicePayment(string database, DateTime? dateModification) => throw new NotSupportedException();
        public Task<int> GetFactureOptionTraitement(string database) => throw new NotSupportedException();
        public Task<CustomerInfo> GetCustomerInfos(string database, string azureServerName, string azureDatabaseName) => throw new NotSupportedException();
        /// <summary>
        /// Each of the e-reporting members from here to the end of the group throws
        /// NotSupportedException.
        /// </summary>
        public Task<Sage100EReportingCalendarModel> SqlGetEReportingCalendarAsync(string database, Sage100EReportingCalendarType calendarType) => throw new NotSupportedException();
        public Task SqlUpdateEReportingCalendarSnIdAsync(string database, Sage100EReportingCalendarType calendarType, Guid snEReportingId) => throw new NotSupportedException();
        public Task SqlUpdateEReportingCalendarSnIdAndPrevIdAsync(string database, Sage100EReportingCalendarType calendarType) => throw new NotSupportedException();
        public Task<IEnumerable<CommonTaskQueue>> GetListEReportingTaskQueueForTaskIdAsync(string database, string taskId, DateTime? lastSyncDate) => throw new NotSupportedException();
        public Task SqlAddEReportingSubmissionsFilesAsync(string database, string fileId, List<string> applIds) => throw new NotSupportedException();
        public Task SqlUpsertEReportingSubmissionAsync(string database, SubmissionModel submission) => throw new NotSupportedException();
        public Task<EReportingSubmissionStatus?> SqlGetEReportingSubmissionStatusAsync(string database, string submissionId) => throw new NotSupportedException();
        public Task SqlUpdateEReportingSubmissionsFilesSubIdAsync(string database, string submissionId, List<string> fileIds) => throw new NotSupportedException();
        public Task SqlUpdateEReportingECDocDnStatusAsync(string database, List<string> doPieces, EReportingTransactionDocumentStatus status, DateTime? dateDepot, bool replaceDepositDate) => throw new NotSupportedException();
        public Task SqlUpdateEReportingECDocDnStatusByEcNoAsync(string database, List<string> ecNos, EReportingTransactionDocumentStatus status, DateTime? dateDepot, bool replaceDepositDate) => throw new NotSupportedException();
        public Task SqlUpdateEReportingECDeclStatusAsync(string database, List<string> applIds, EReportingPaymentDocumentStatus status, DateTime? dateDepot, bool replaceDepositDate) => throw new NotSupportedException();
        public Task<List<string>> SqlGetEReportingApplIdsBySubmissionAsync(string database, string submissionId) => throw new NotSupportedException();
        public Task<Dictionary<Guid, int>> SqlGetEcNosByEcritureCGuidsAsync(string database, List<Guid> cbIds) => throw new NotSupportedException();
        public Task<Dictionary<Guid, (string doPiece, int doType)>> SqlGetDoPiecesAndTypesByDocEnteteGuidsAsync(string database, List<Guid> cbIds) => throw new NotSupportedException();
        public Task<string> SqlGetPiecefromInvoiceErpKeyAsync(string database, string invoiceErpKey) => throw new NotSupportedException();
        /// <summary>
        /// The generic flag update throws regardless of the type argument or the items given.
        /// </summary>
        public Task UpdateCbFlagByErpKeysAsync<T>(string database, string tableName, List<T> items, Func<T, string> erpKeySelector, CancellationToken stoppingToken) => throw new NotSupportedException();
        public Task<bool> SqlExistNotifWithSameInvoiceId(string database, string invoiceId) => throw new NotSupportedException();
        public Task<string> SqlGetInvoiceErpKeyFromPiece(string database, string piece) => throw new NotSupportedException();
    }
}
