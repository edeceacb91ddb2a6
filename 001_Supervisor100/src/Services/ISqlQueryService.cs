/*
 * Declares the asynchronous data-access layer over company databases. Nearly every member names
 * its target through the database argument. It covers keys and settings stored as SecureString or
 * string, and notification and task queues addressed by an int order or a string identifier. It
 * also stores files in filestream under a string stream identifier and reads changed third
 * parties, contacts, invoices and payments. It writes invoice statuses back, manages user and role
 * records, and keeps e-reporting calendars, submissions and document statuses. Many reads filter
 * by a nullable DateTime and page with an int cbMarq.
 */
using Microsoft.Extensions.Logging;
using Supervisor100.Enums;
using Supervisor100.Models;
using Supervisor100.Models.Common;
using Supervisor100.Models.EReportingApiModels;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Models.Sage100Models;
using Supervisor100.Models.Sage100NotificationQueueModels;
using Supervisor100.Services.Cache;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.IO;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace Supervisor100.Services
{
    public interface ISqlQueryService
    {
        /// <summary>
        /// Members that take a CancellationToken default it to none, so a caller that omits the
        /// argument cannot cancel that call.
        /// </summary>
        Task<SecureString> GetSigningKeyAsync(string database, CancellationToken stoppingToken = default);
        Task<SecureString> GetApiKeyAsync(string database, CancellationToken stoppingToken = default);
        Task SetSigningKeyAsync(string database, SecureString signingKey);
        Task SetApiKeyAsync(string database, SecureString apiKey);
        Task<CompanyInfoModel> GetCompanyInfoAsync(string database, CancellationToken stoppingToken = default);
        /// <summary>
        /// updateIfExist defaults to false. azureServerName and azureDatabaseName default to null,
        /// and they appear only on this call, the notifId overload of DeleteNotificationQueueAsync,
        /// AddFileToFilestreamAsync, GetSettingsAsync and GetCustomerInfos.
        /// </summary>
        Task AddNotificationQueueAsync(string database, Sage100SqlNotificationQueue sage100SqlNotificationQueue, bool updateIfExist = false, CancellationToken stoppingToken = default, string azureServerName = null, string azureDatabaseName = null);
        Task<Sage100SqlNotificationQueue> GetNotificationQueueFromOrderAsync(string database, int order);
        Task DeleteFileFromFilestreamAsync(string database, string streamId);
        /// <summary>
        /// The notification queue is addressed two ways: by int order here, and by string notifId
        /// in the overload below.
        /// </summary>
        Task DeleteNotificationQueueAsync(string database, int order);
        Task DeleteNotificationQueueAsync(string database, string notifId, string azureServerName = null, string azureDatabaseName = null);
        /// <summary>
        /// Tasks can be deleted either by their int order or by their string taskId.
        /// </summary>
        Task DeleteTaskAsync(string database, int order);
        Task DeleteTaskAsync(string database, string taskId);
        Task AddTaskAsync(string database, CommonTaskQueue taskQueue);
        /// <summary>
        /// The three UpdateTaskAsync overloads each change one thing on the task at the given
        /// order: execution date, retry count or status event. Overload resolution picks one from
        /// the type of the first value after the database argument.
        /// </summary>
        Task UpdateTaskAsync(string database, DateTime executionDate, int order);
        Task UpdateTaskAsync(string database, int retryCount, int order);
        Task UpdateTaskAsync(string database, CommonTaskStatusEvent statusEvent, int order);
        /// <summary>
        /// This call takes a taskId together with an order, unlike the single-key updates above.
        /// </summary>
        Task UpdateOtherTaskStatusEventFromTaskId(string database, string taskId, CommonTaskStatusEvent statusEvent, int order);
        /// <summary>
        /// This call writes a status event and a retry count together for a taskId, with no order
        /// argument.
        /// </summary>
        Task UpdateAllTaskWithStatusEventAndRetryCountFromTaskId(string database, string taskId, CommonTaskStatusEvent statusEvent, int RetryCount);
        Task UpdateStatusEventRetryCountNull(string database);
        Task AddDatabaseEventsAsync(string database);
        /// <summary>
        /// Receives two lists named for running or syncing orders: plain int orders, and string-int
        /// tuples keyed by domain.
        /// </summary>
        Task<IEnumerable<CommonTaskQueue>> GetListTaskAsync(string database, List<int> ordersRunningOrSync, List<Tuple<string, int>> ordersRunningSyncByDomain);
        Task<CommonTaskQueue> GetTaskByOrderAsync(string database, int Order);
        /// <summary>
        /// This is the only member with no database argument. It returns Company entries and
        /// accepts only an optional cancellation token.
        /// </summary>
        Task<IEnumerable<Company>> GetEInvoicingDatabasesAsync(CancellationToken stoppingToken = default);
        /// <summary>
        /// Returns a string stream identifier. FromFileStreamAsync and
        /// DeleteFileFromFilestreamAsync take a streamId string.
        /// </summary>
        Task<string> AddFileToFilestreamAsync(string database, string name, Stream stream, CancellationToken stoppingToken = default, string azureServerName = null, string azureDatabaseName = null);
        Task<string> FromFileStreamAsync(string database, string streamId);
        Task DeleteTaskQueueFromOrderCascadeAsync(string database, int order);
        Task<int> GetPrimaryKeyFromCompteTErpKeyAsync(string database, string erpKey);
        Task<int> GetPrimaryKeyFromContactTErpKeyAsync(string database, string erpKey);
        Task<string> GetContactTErpKeyInDatabaseAsync(string database, string companyErpKey);
        /// <summary>
        /// On these third-party reads cbMarq defaults to 0. GetListContactTiersAsync and
        /// GetListContactDossierAsync have no default and need it passed explicitly.
        /// </summary>
        Task<IEnumerable<CompanySyncModel>> GetListThirdPartyDateModifAsync(string database, DateTime? modificationTime, string parentCompanyErpKey, int cbMarq = 0);
        Task<IEnumerable<CompanySyncModel>> GetListThirdPartyDateCreatedAsync(string database, DateTime? creationTime, string parentCompanyErpKey, int cbMarq = 0);
        /// <summary>
        /// This read takes two separate modification times, one for tiers and one for contact
        /// tiers, so each source can be filtered from its own point.
        /// </summary>
        Task<IEnumerable<CompanySyncModel>> GetListThirdPartyTiersContactTDateModifAsync(string database, DateTime? modificationTimeTiers, DateTime? modificationTimeContactTiers, string parentCompanyErpKey, int cbMarq = 0);
        /// <summary>
        /// Both invoice reads take a pair of nullable execution dates.
        /// UpdateTaskQueueInvoicesStatusAsync accepts the same pair together with a status.
        /// </summary>
        Task<IEnumerable<Sage100SyncSendingDocumentsModel>> GetListInvoicesAsync(string database, DateTime? executionDate1, DateTime? executionDate2);
        Task<IEnumerable<CommonTaskQueue>> GetListTaskQueueInvoicesAsync(string database, DateTime? executionDate1, DateTime? executionDate2);
        Task<IEnumerable<ContactSyncModel>> GetListContactTiersAsync(string database, DateTime? modificationTime, int cbMarq);
        Task<IEnumerable<ContactSyncModel>> GetListContactDossierAsync(string database, DateTime? modificationTime, string parentCompanyErpKey, int cbMarq);
        /// <summary>
        /// The chunked reads take a start and end cbMarq range for tiers, plus a start cbMarq for
        /// contacts. SqlGetCountListContactTiersChunkAsync takes the same five arguments and
        /// returns int pairs.
        /// </summary>
        Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact);
        Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersCompanyChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact);
        Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersForTiersCreatedChunkAsync(string database, DateTime? creationTiersTime, int cbMarqContact = 0);
        Task<IEnumerable<ContactSyncModel>> SqlGetListContactTiersAsync(string database, DateTime? modificationTimeContact, DateTime? modificationTimeTiers, int cbMarqTiers = 0);
        /// <summary>
        /// Both the input and the result are nullable DateTime, so a null may come back.
        /// </summary>
        Task<DateTime?> SqlGetDateCreationTiersUtcFromDateModifUtcAsync(string database, DateTime? creationTiersTime);
        Task<IEnumerable<Tuple<int, int>>> SqlGetCountListContactTiersChunkAsync(string database, DateTime? modificationTime, int cbMarqStartTiers, int cbMarqEndTiers, int cbMarqStartContact);
        Task UpdateTaskQueueInvoicesStatusAsync(string database, InvoiceSendingStatus status, DateTime? executionDate1, DateTime? executionDate2);
        Task DeleteTaskQueueInvoicesStatusAsync(string database, InvoiceSendingStatus status);
        /// <summary>
        /// Settings are declared here as well as on ISettingsService. The two differ in small ways:
        /// only this GetSettingsAsync takes the optional Azure server and database names, this
        /// crypted getter has no force flag, and this side has a once variant where
        /// ISettingsService has a retry variant.
        /// </summary>
        Task<string> GetSettingsAsync(string database, string key, string azureServerName = null, string azureDatabaseName = null);
        Task SetSettingsAsync(string database, string key, string value);
        Task<SecureString> GetSettingsCryptedAsync(string database, string key);
        Task SetSettingsCryptedAsync(string database, string key, SecureString value);
        Task SetSettingsCryptedOnceAsync(string database, string key, SecureString value, CancellationToken cancellationToken = default);
        /// <summary>
        /// The delete has no counterpart on ISettingsService.
        /// </summary>
        Task DeleteSettingsAsync(string database, string key);
        Task<CompanySyncModel> GetCompanyAsync(string database);
        Task<SxpCompanyModel> GetDossierSxpAsync(string database);
        Task<List<Sage100SqlNotificationQueue>> GetNotifByTestIdAsync(string database, int testId);
        /// <summary>
        /// receivingStatusInvoice is optional and defaults to null. The status itself is passed as
        /// a plain string, keyed by snId and erpKey.
        /// </summary>
        Task SqlUpdateStatusECDocDnAsync(string database, string snId, string erpKey, string statut, SNReceivingStatusInvoiceAttributes receivingStatusInvoice = null);
        Task<Sage100InvoiceStatus> GetStatusECDocDnAsync(string database, string doPiece, string snId);
        Task<int> GetDoTypeFromDoPieceInvoiceAsync(string database, string doPiece);
        Task<string> GetIntituleMotifRefusFromCode(string database, string CodeMotif);
        Task UpdateInvoiceIdSNAsync(string database, string erpKey, string snId, InvoiceDomaine invoiceDomaine);
        /// <summary>
        /// This batch form takes (erpKey, snId) tuples, while UpdateInvoiceIdSNAsync handles a
        /// single pair plus an InvoiceDomaine.
        /// </summary>
        Task UpdateInvoiceListIdSNAsync(string database, List<(string erpKey, string snId)> documents, CancellationToken stoppingToken = default);
        /// <summary>
        /// Each tuple pairs a snId with an unnamed Sage100InvoiceStatus and an unnamed string. The
        /// single-invoice form below is keyed by erpKey instead.
        /// </summary>
        Task UpdateInvoicesStatusAndCommentAsync(string database, List<(string snId, Sage100InvoiceStatus, string)> documentsSN, CancellationToken stoppingToken = default);
        Task UpdateInvoiceStatusAndCommentAsync(string database, string erpKey, Sage100InvoiceStatus invoiceStatus, string commentInvoice);
        Task UpdatePROT_RoleSxp(string database, string userEmail, string roleName);
        Task<string> GetTaskQueueParameters(string database, string sqlconstant);
        Task<string> GetSXPRoleName(string database, string userEmail);
        /// <summary>
        /// When idProtCopilot is omitted it is 1.
        /// </summary>
        Task UpdateUserInvitation(string database, string userEmail, int idProtUserInvit, int idProtCopilot = 1);
        Task UpdateUserFlag(string database, string userEmail, string typeBase);
        Task<List<ListUsersProtection>> GetListUser(string database);
        Task UpdateInvoiceStatusAndOtherFieldsAsync(string database, string snId, Sage100MotifRefusModel sage100MotifRefusModel);
        /// <summary>
        /// Takes a list of invoice orders. The delete below takes no list, only the database.
        /// </summary>
        Task InsertTaskQueueInvoicesSyncAsync(string database, List<int> invoicesOrder);
        Task DeleteTaskQueueInvoicesOrderAsync(string database);
        Task<string[]> GetListDocIdSnEmptyAsync(string database, CancellationToken stoppingToken = default);
        Task<string> GetBaseCurrencyAsync(string database);
        Task ConfigureSynchroAsync(string database);
        /// <summary>
        /// Both payment reads default cbMarq to 0 and return concrete Lists rather than
        /// IEnumerable.
        /// </summary>
        Task<List<SNPaymentAppliedModel>> GetListPaymentApplied(string database, DateTime? dateModification, int cbMarq = 0);
        Task<List<SNPaymentModel>> GetListPayment(string database, DateTime? dateModification, int cbMarq = 0);
        /// <summary>
        /// The status update and the delete-tracking removal take the same List of
        /// SNPaymentAppliedModel.
        /// </summary>
        Task UpdatePaymentStatusAsync(string database, List<SNPaymentAppliedModel> paymentsApplied);
        Task DeletePaymentDeleteTrackingAsync(string database, List<SNPaymentAppliedModel> paymentsApplied);
        Task UpdateLinkedInvoiceEntitiesDateModification(string database, DateTime dateModificationUTC, string erpKey);
        Task CreateNewSyncDatabase(string database, DateTime executionDateUTC);
        Task<List<Sage100SyncSendingDocumentsModel>> GetListInvoicePayment(string database, DateTime? dateModification);
        Task<int> GetFactureOptionTraitement(string database);
        Task<CustomerInfo> GetCustomerInfos(string database, string azureServerName = null, string azureDatabaseName = null);
        Task<Sage100EReportingCalendarModel> SqlGetEReportingCalendarAsync(string database, Sage100EReportingCalendarType calendarType);
        Task SqlUpdateEReportingCalendarSnIdAsync(string database, Sage100EReportingCalendarType calendarType, Guid snEReportingId);
        Task SqlUpdateEReportingCalendarSnIdAndPrevIdAsync(string database, Sage100EReportingCalendarType calendarType);
        /// <summary>
        /// Returns a named tuple of siren, siret and defaultVatId in one call.
        /// </summary>
        Task<(string siren, string siret, string defaultVatId)> SqlGetCompanyInfoAsync(string database);
        Task<IEnumerable<CommonTaskQueue>> GetListEReportingTaskQueueForTaskIdAsync(string database, string taskId, DateTime? lastSyncDate);
        /// <summary>
        /// Links one fileId to many applIds. SqlUpdateEReportingSubmissionsFilesSubIdAsync then
        /// links a submissionId to many fileIds.
        /// </summary>
        Task SqlAddEReportingSubmissionsFilesAsync(string database, string fileId, List<string> applIds);
        Task SqlUpsertEReportingSubmissionAsync(string database, SubmissionModel submission);
        Task<EReportingSubmissionStatus?> SqlGetEReportingSubmissionStatusAsync(string database, string submissionId);
        Task SqlUpdateEReportingSubmissionsFilesSubIdAsync(string database, string submissionId, List<string> fileIds);
        /// <summary>
        /// The e-reporting status updates differ in key and status enum: transaction documents by
        /// doPiece here or by ecNo below, and payment documents by applIds. On all three, dateDepot
        /// defaults to null and replaceDepositDate defaults to false.
        /// </summary>
        Task SqlUpdateEReportingECDocDnStatusAsync(string database, List<string> doPieces, EReportingTransactionDocumentStatus status, DateTime? dateDepot = null, bool replaceDepositDate = false);
        Task SqlUpdateEReportingECDocDnStatusByEcNoAsync(string database, List<string> ecNos, EReportingTransactionDocumentStatus status, DateTime? dateDepot = null, bool replaceDepositDate = false);
        Task SqlUpdateEReportingECDeclStatusAsync(string database, List<string> applIds, EReportingPaymentDocumentStatus status, DateTime? dateDepot = null, bool replaceDepositDate = false);
        Task<List<string>> SqlGetEReportingApplIdsBySubmissionAsync(string database, string submissionId);
        /// <summary>
        /// Both lookups map a list of Guids to a Dictionary keyed by Guid. One gives an int, the
        /// other a (doPiece, doType) pair.
        /// </summary>
        Task<Dictionary<Guid, int>> SqlGetEcNosByEcritureCGuidsAsync(string database, List<Guid> cbIds);
        Task<Dictionary<Guid, (string doPiece, int doType)>> SqlGetDoPiecesAndTypesByDocEnteteGuidsAsync(string database, List<Guid> cbIds);
        Task<string> SqlGetPiecefromInvoiceErpKeyAsync(string database, string invoiceErpKey);
        /// <summary>
        /// Generic over the item type: erpKeySelector projects each item of items to its erp key
        /// string, so a list of any type can be passed, with the table given as a string.
        /// </summary>
        Task UpdateCbFlagByErpKeysAsync<T>(string database, string tableName, List<T> items, Func<T, string> erpKeySelector, CancellationToken stoppingToken = default);
        Task<bool> SqlExistNotifWithSameInvoiceId(string database, string invoiceId);
        /// <summary>
        /// Maps a piece to an invoice erp key, the reverse of SqlGetPiecefromInvoiceErpKeyAsync.
        /// </summary>
        Task<string> SqlGetInvoiceErpKeyFromPiece(string database, string piece);
    }
}
