/*
 * Turns a batch of Sage 100 sending documents into a zipped sync bundle and submits it for
 * synchronisation. For each document, PostDocumentAsync builds one invoice row and two attachment
 * rows (UBL and PDF). It writes them as Invoice.csv and Attachment.csv in a temporary folder, adds
 * a metadata file, zips the result with the per-document attachment models and hands the archive
 * to the sync process service. PostDocumentDirectAsync packages the same way but uploads the
 * archive itself through a DorneNoConnector and waits for completion. In both paths a
 * TaskQueueNoRetryException marks every document in the batch as an invoice error before the
 * exception is rethrown.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CSVFile;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Supervisor100.Configuration;
using Supervisor100.Enums;
using Supervisor100.Exceptions;
using Supervisor100.Helpers;
using Supervisor100.Models.Common;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.Sage100Models;
using Supervisor100.Models.Sage100NotificationQueueModels;
using Supervisor100.Models.SynchroModels.SyncModels;
using Supervisor100.Models.SynchroModels.ZipFiles;
using Supervisor100.Services.DigitalNetwork.Errors;
using Supervisor100.Services.DigitalNetwork.FirstVersion;
using Supervisor100.Services.DorneNo.Api;
using Supervisor100.Services.DorneNo.Synchro;
using Supervisor100.Utils;
using System.Xml.Serialization;
using Supervisor100.DorneNo;
using Supervisor100.Models.SyncTaskModels;

namespace Supervisor100.Services.DigitalNetwork.SendingDocuments
{
    public class SNSendingDocumentService : ISNSendingDocumentService
    {
        #region Definition

        private readonly ISNOnboardingService _onboardingService;
        private readonly ILogger<SNSendingDocumentService> _logger;
        private readonly ISqlQueryService _sqlQueryService;
        private readonly IWorkerConfiguration _workerConfiguration;
        private readonly IErrorNotificationService _errorNotificationService;
        private readonly ISNErpSyncApiService _syncService;
        private readonly ISNSyncProcessService _syncProcessService;
        /// <summary>
        /// Held as a concrete type rather than an interface; only PostDocumentAsync uses it, to add
        /// the metadata file to the bundle.
        /// </summary>
        private readonly SNSyncMetadataFilesProcessService _metadataProcessFiles;
        #endregion

        #region Constructors

        public SNSendingDocumentService(
            ISNOnboardingService onboardingService,
            ILogger<SNSendingDocumentService> logger,
            ISqlQueryService sqlQueryService,
            IWorkerConfiguration workerConfiguration,
            IErrorNotificationService errorNotificationService,
            ISNErpSyncApiService syncService,
            ISNSyncProcessService syncProcessService,
            SNSyncMetadataFilesProcessService metadataProcessFiles)
        {
            _onboardingService = onboardingService;
            _logger = logger;
            _sqlQueryService = sqlQueryService;
            _errorNotificationService = errorNotificationService;
            _workerConfiguration = workerConfiguration;
            _syncService = syncService;
            _syncProcessService = syncProcessService;
            _metadataProcessFiles = metadataProcessFiles;
        }

        #endregion
        /// <summary>
        /// Expects documents to be non-null and each entry to carry document, ubl and pdf. A
        /// missing one raises a NullReferenceException, which is rethrown without any status
        /// update. Example: three documents give three invoice rows, six attachment rows and
        /// TotalInvoices of 3.
        /// </summary>
        public async Task PostDocumentAsync(string database, Sage100SyncSendingDocumentsModel sage100SendingDocuments)
        {
            var invoiceModels = new List<InvoiceSyncShortModel>();
            // Both paths start empty so the finally block can run even when the failure happens
            // before the temporary folder is created.
            string zipArchiveName = string.Empty;
            string zipFolder = string.Empty;
            // Keeps each source document paired with its own two attachment rows, so CreateZipFile
            // receives both the document and the row data for it.
            List<SyncSendingDoc100AttachmentModel> documentAttachmentModels = new List<SyncSendingDoc100AttachmentModel>();
            try
            {
                List<AttachmentModelSync> attachmentModelsCsv = new List<AttachmentModelSync>();
                foreach (var sendingDocument in sage100SendingDocuments.documents)
                {
                    var invoiceModel = new InvoiceSyncShortModel
                    {
                        ErpKey = sendingDocument.document.name,
                        CompanyErpKey = sendingDocument.companyErpKey,
                        CustomerErpKey = sendingDocument.customerErpKey,
                        iseInvoice = sendingDocument.iseInvoice,
                        sendImmediately = sendingDocument.sendImmediately,
                        InvoiceTypeCode = sendingDocument.document.invoiceType,
                        AccessPoint = sendingDocument.accessPoint,
                    };
                    invoiceModels.Add(invoiceModel);
                    // The attachment keys attachment1 and attachment2 are the same for every
                    // invoice; rows are told apart only by objectErpKey, so two documents with the
                    // same name yield duplicate key pairs.
                    List<AttachmentModelSync> attachmentModelSyncs = new List<AttachmentModelSync>
                    {
                        new AttachmentModelSync
                        {
                            tableKey = "Invoice",
                            objectErpKey = sendingDocument.document.name,
                            erpKey = "attachment1",
                            attachmentType = "ObjectDematerializedInvoice",
                            fileName = sendingDocument.ubl.name
                        },
                        new AttachmentModelSync
                        {
                            tableKey = "Invoice",
                            objectErpKey = sendingDocument.document.name,
                            erpKey = "attachment2",
                            attachmentType = "ObjectPDF",
                            fileName = sendingDocument.pdf.name
                        },
                    };
                    documentAttachmentModels.Add(new SyncSendingDoc100AttachmentModel
                    {
                        SendingDocument = sendingDocument,
                        AttachmentModels = attachmentModelSyncs.ToArray()
                    });
                    // Flattens the rows of all documents into the single Attachment.csv, two rows
                    // per document.
                    attachmentModelsCsv.AddRange(attachmentModelSyncs);
                }

                zipFolder = SyncUtils.TempBatchFolderName();

                // The archive name is derived from the folder just created, so the folder must be
                // assigned first.
                zipArchiveName = SyncUtils.TempBatchArchiveName(zipFolder,"Invoice");

                List<string> filenames = new List<string>();
                // SaveBatchToCsvAsync returns the written file's path; the collected paths are
                // what end up in the zip, in the order invoice, attachment, metadata.
                filenames.Add(await ModelConverter.SaveBatchToCsvAsync<InvoiceSyncShortModel>(invoiceModels, zipFolder, "Invoice.csv"));
                filenames.Add(await ModelConverter.SaveBatchToCsvAsync<AttachmentModelSync>(attachmentModelsCsv, zipFolder, "Attachment.csv"));


                // Built only to carry the database as CompanyId into FillMetadata; it is never
                // queued, and Parameters is left empty.
                CommonTaskQueue model = new CommonTaskQueue()
                {
                    CompanyId = database, 
                    Parameters = string.Empty
                };
                
                // Awaited on the same service instance before CreateSyncFilesAsync writes its
                // output into zipFolder, so the order of these two calls is kept.
                await _metadataProcessFiles.FillMetadata(model);
                
                var metadataZip = await _metadataProcessFiles.CreateSyncFilesAsync(zipFolder);

                filenames.Add(metadataZip.MetadataPath);

                // Runs synchronously, so the archive exists on disk before the sync model below
                // points at it.
                BatchSubmitter.CreateZipFile(zipArchiveName, filenames,documentAttachmentModels);

                // Partial sync with a fixed MaxWait of 10, whereas the direct path takes its wait
                // limit from configuration. Only invoices are sent, so every other total is zero.
                var synchroModel = new SyncProcessModel()
                {
                    Database = database,
                    FileSyncPath = zipArchiveName,
                    SynchroType = SyncType.Partial,
                    MaxWait = 10,
                    SyncSummary = new SyncSummary()
                    {
                        TotalInvoices = sage100SendingDocuments.documents.Count(),
                        TotalPayments = 0,
                        TotalCompanies = 0,
                        TotalContacts = 0,
                        TotalGlAccounts = 0,
                        TotalGlAccountEntries = 0,
                        TotalCustomFields = 0,
                    }
                };
                // A false result neither logs nor throws: the method returns normally, and the
                // finally block still deletes the temporary files.
                bool ok =  await _syncProcessService.Process(synchroModel);
                if (ok)
                {
                    foreach (var invoiceModel in sage100SendingDocuments.documents)
                    {
                        _logger.LogInformation("Invoice : " + invoiceModel.document.name + " sent to DorneNo for Customer " + invoiceModel.customerErpKey);
                    }
                }

            }
            catch (Exception e)
            {
                // Only this exception type changes invoice status in the database. Any other
                // failure propagates with the documents left as they were, and the bare throw
                // keeps the original stack trace.
                if (e is TaskQueueNoRetryException noRetryException)
                {
                    await UpdateInvoicesStatusRejectedAndCommentError(database, noRetryException,sage100SendingDocuments);
                }
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the temporary CSV files, metadata and
                // archive never outlive the call. If the failure came before zipFolder was assigned,
                // it is still an empty string when this runs.
                SyncUtils.DeleteFilesFolder(zipFolder);
            }
        }
        /// <summary>
        /// Same packaging as PostDocumentAsync with some differences. Every invoice is forced to
        /// sendImmediately and the "AR Invoice" type, no AccessPoint is set and no metadata file is
        /// added. Upload and polling happen here instead of in the sync process service.
        /// </summary>
        private async Task PostDocumentDirectAsync(string database, DorneNoConnector client,
            Sage100SyncSendingDocumentsModel sage100SendingDocuments)
        {
            var invoiceModels = new List<InvoiceSyncShortModel>();
            string zipArchiveName = string.Empty;
            string zipFolder = string.Empty;
            List<SyncSendingDoc100AttachmentModel> documentAttachmentModels = new List<SyncSendingDoc100AttachmentModel>();
            try
            {
                List<AttachmentModelSync> attachmentModelsCsv = new List<AttachmentModelSync>();
                foreach (var sendingDocument in sage100SendingDocuments.documents)
                {
                    var invoiceModel = new InvoiceSyncShortModel
                    {
                        ErpKey = sendingDocument.document.name,
                        CompanyErpKey = sendingDocument.companyErpKey,
                        CustomerErpKey = sendingDocument.customerErpKey,
                        iseInvoice = sendingDocument.iseInvoice,
                        sendImmediately = true,
                        InvoiceTypeCode = "AR Invoice"
                    };
                    invoiceModels.Add(invoiceModel);
                    List<AttachmentModelSync> attachmentModelSyncs = new List<AttachmentModelSync>
                    {
                        new AttachmentModelSync
                        {
                            tableKey = "Invoice",
                            objectErpKey = sendingDocument.document.name,
                            erpKey = "attachment1",
                            attachmentType = "ObjectDematerializedInvoice",
                            fileName = sendingDocument.ubl.name
                        },
                        new AttachmentModelSync
                        {
                            tableKey = "Invoice",
                            objectErpKey = sendingDocument.document.name,
                            erpKey = "attachment2",
                            attachmentType = "ObjectPDF",
                            fileName = sendingDocument.pdf.name
                        },
                    };
                    documentAttachmentModels.Add(new SyncSendingDoc100AttachmentModel
                    {
                        SendingDocument = sendingDocument,
                        AttachmentModels = attachmentModelSyncs.ToArray()
                    });
                    attachmentModelsCsv.AddRange(attachmentModelSyncs);
                }

                zipFolder = SyncUtils.TempBatchFolderName();

                zipArchiveName = SyncUtils.TempBatchArchiveName(zipFolder,"Invoice");

                List<string> filenames = new List<string>();
                filenames.Add(await ModelConverter.SaveBatchToCsvAsync<InvoiceSyncShortModel>(invoiceModels, zipFolder, "Invoice.csv"));
                filenames.Add(await ModelConverter.SaveBatchToCsvAsync<AttachmentModelSync>(attachmentModelsCsv, zipFolder, "Attachment.csv"));


                BatchSubmitter.CreateZipFile(zipArchiveName, filenames,documentAttachmentModels);


                // Resolved only after the archive is built, so a lookup failure still leaves the
                // temporary folder for the finally block to remove.
                Guid appEnrollmentId = await _onboardingService.GetAppEnrollmentId(client, database);

                var syncRequestModel = await BatchSubmitter.UploadToDorneNoAsync(client, appEnrollmentId, zipArchiveName,false);

                // A missing request id raises a plain Exception, which does not mark the invoices
                // as errored in the catch block below.
                if (syncRequestModel.SyncRequestId == null)
                {
                    throw new Exception("Failed to upload batch for invoices database " + database);
                }

                // Blocks until the sync request completes or the configured MaxWaitDelaySync runs
                // out; the success log below runs only if this returns without throwing.
                await BatchSubmitter.WaitForSyncCompleteAsync(client, syncRequestModel.SyncRequestId.Value, _workerConfiguration.MaxWaitDelaySync, _logger);

                _logger.LogInformation(" ");
                _logger.LogInformation("----------------------------------------------------------------");
                foreach (var invoiceModel in sage100SendingDocuments.documents)
                {
                    _logger.LogInformation("Invoice : " + invoiceModel.document.name + " sent to DorneNo for Customer " + invoiceModel.customerErpKey);
                }
                _logger.LogInformation("----------------------------------------------------------------");
                _logger.LogInformation(" ");
            }
            catch (Exception e)
            {
                if (e is TaskQueueNoRetryException noRetryException)
                {
                    await UpdateInvoicesStatusRejectedAndCommentError(database, noRetryException,sage100SendingDocuments);
                }
                throw;
            }
            finally
            {
                SyncUtils.DeleteFilesFolder(zipFolder);
            }
        }
  
        /// <summary>
        /// Builds one error object per document, all sharing the exception message as the
        /// notification text, and sends them in a single call.
        /// </summary>
        private async Task SendErrorNotificationQueue(string database, TaskQueueNoRetryException ex,Sage100SyncSendingDocumentsModel sage100SendingDocuments)
        {
            var notificationModel = new List<ErrorNotificationQueueObject>();

            foreach (var sage100Document in sage100SendingDocuments.documents)
            {
                notificationModel.Add(new ErrorNotificationQueueObject()
                {
                    ErpKey = sage100Document.document.name,
                    Type = 2,
                });
            }

            ErrorNotificationQueueModel model = new ErrorNotificationQueueModel()
            {
                Message = ex.Message,
                ErrorObjects = notificationModel.ToArray()
            };

            await _errorNotificationService.SendNotif(database, model);
        }
        
        /// <summary>
        /// Every document in the batch is set to InvoiceError with the exception message as its
        /// comment. The whole batch is marked, even if the failure concerns only one invoice.
        /// </summary>
        private async Task UpdateInvoicesStatusRejectedAndCommentError(string database, TaskQueueNoRetryException ex,Sage100SyncSendingDocumentsModel sage100SendingDocuments)
        {
            List<(string name, Sage100InvoiceStatus status, string comment)> listDocuments = new List<(string name, Sage100InvoiceStatus status, string comment)>();

            foreach (var sage100Document in sage100SendingDocuments.documents)
            {
                listDocuments.Add((sage100Document.document.name,Sage100InvoiceStatus.InvoiceError,ex.Message));
            }

            // An empty batch skips the database call entirely.
            if (listDocuments.Count > 0)
            {
                await _sqlQueryService.UpdateInvoicesStatusAndCommentAsync(database, listDocuments);
            }
        }
    }
}
