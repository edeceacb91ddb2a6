namespace Supervisor100.Resources {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SqlResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SqlResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Supervisor100.Resources.SqlResources", typeof(SqlResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string SqlAddEReportingSubmissionsFiles {
            get {
                return ResourceManager.GetString("SqlAddEReportingSubmissionsFiles", resourceCulture);
            }
        }
        
        public static string SqlAddNotificationQueue {
            get {
                return ResourceManager.GetString("SqlAddNotificationQueue", resourceCulture);
            }
        }
        
        public static string SqlAddSettingCommonDB {
            get {
                return ResourceManager.GetString("SqlAddSettingCommonDB", resourceCulture);
            }
        }
        
        public static string SqlAddTask {
            get {
                return ResourceManager.GetString("SqlAddTask", resourceCulture);
            }
        }
        
        public static string SqlAllDatabasesNotSystemAndHaveRights {
            get {
                return ResourceManager.GetString("SqlAllDatabasesNotSystemAndHaveRights", resourceCulture);
            }
        }
        
        public static string SqlBaseCurrency {
            get {
                return ResourceManager.GetString("SqlBaseCurrency", resourceCulture);
            }
        }
        
        public static string SqlCompanyInfo {
            get {
                return ResourceManager.GetString("SqlCompanyInfo", resourceCulture);
            }
        }
        
        public static string SqlContactFPrimaryErpKey {
            get {
                return ResourceManager.GetString("SqlContactFPrimaryErpKey", resourceCulture);
            }
        }
        
        public static string SqlCreatePaymentTempTable {
            get {
                return ResourceManager.GetString("SqlCreatePaymentTempTable", resourceCulture);
            }
        }
        
        public static string SqlCreateTableTracking {
            get {
                return ResourceManager.GetString("SqlCreateTableTracking", resourceCulture);
            }
        }
        
        public static string SqlCreateTriggerDeleteTracking {
            get {
                return ResourceManager.GetString("SqlCreateTriggerDeleteTracking", resourceCulture);
            }
        }
        
        public static string SqlCustomerInfos {
            get {
                return ResourceManager.GetString("SqlCustomerInfos", resourceCulture);
            }
        }
        
        public static string SqlDeleteFileStreamFromOrderTaskQueue {
            get {
                return ResourceManager.GetString("SqlDeleteFileStreamFromOrderTaskQueue", resourceCulture);
            }
        }
        
        public static string SqlDeleteNotificationQueue {
            get {
                return ResourceManager.GetString("SqlDeleteNotificationQueue", resourceCulture);
            }
        }
        
        public static string SqlDeleteNotificationQueueNotifId {
            get {
                return ResourceManager.GetString("SqlDeleteNotificationQueueNotifId", resourceCulture);
            }
        }
        
        public static string SqlDeletePaymentDeleteTracking {
            get {
                return ResourceManager.GetString("SqlDeletePaymentDeleteTracking", resourceCulture);
            }
        }
        
        public static string SqlDeleteQueueFiles {
            get {
                return ResourceManager.GetString("SqlDeleteQueueFiles", resourceCulture);
            }
        }
        
        public static string SqlDeleteSettingCommonDB {
            get {
                return ResourceManager.GetString("SqlDeleteSettingCommonDB", resourceCulture);
            }
        }
        
        public static string SqlDeleteSettings {
            get {
                return ResourceManager.GetString("SqlDeleteSettings", resourceCulture);
            }
        }
        
        public static string SqlDeleteTask {
            get {
                return ResourceManager.GetString("SqlDeleteTask", resourceCulture);
            }
        }
        
        public static string SqlDeleteTaskQueue {
            get {
                return ResourceManager.GetString("SqlDeleteTaskQueue", resourceCulture);
            }
        }
        
        public static string SqlDeleteTaskQueueInvoices {
            get {
                return ResourceManager.GetString("SqlDeleteTaskQueueInvoices", resourceCulture);
            }
        }
        
        public static string SqlDeleteTaskQueueInvoicesStatus {
            get {
                return ResourceManager.GetString("SqlDeleteTaskQueueInvoicesStatus", resourceCulture);
            }
        }
        
        public static string SqlExistNotifWithSameInvoiceId {
            get {
                return ResourceManager.GetString("SqlExistNotifWithSameInvoiceId", resourceCulture);
            }
        }
        
        public static string SqlFactureOptionTraitement {
            get {
                return ResourceManager.GetString("SqlFactureOptionTraitement", resourceCulture);
            }
        }
        
        public static string SqlGetCbMarqFromCompteT {
            get {
                return ResourceManager.GetString("SqlGetCbMarqFromCompteT", resourceCulture);
            }
        }
        
        public static string SqlGetCbMarqFromContactt {
            get {
                return ResourceManager.GetString("SqlGetCbMarqFromContactt", resourceCulture);
            }
        }
        
        public static string SqlGetCodeIsoDevise {
            get {
                return ResourceManager.GetString("SqlGetCodeIsoDevise", resourceCulture);
            }
        }
        
        public static string SqlGetCodeIsoDeviseCompte {
            get {
                return ResourceManager.GetString("SqlGetCodeIsoDeviseCompte", resourceCulture);
            }
        }
        
        public static string SqlGetCompanyIdentifiers_Company {
            get {
                return ResourceManager.GetString("SqlGetCompanyIdentifiers_Company", resourceCulture);
            }
        }
        
        public static string SqlGetCompanyIdentifiers_Tiers {
            get {
                return ResourceManager.GetString("SqlGetCompanyIdentifiers_Tiers", resourceCulture);
            }
        }
        
        public static string SqlGetCompanyIdentifiersRoutage {
            get {
                return ResourceManager.GetString("SqlGetCompanyIdentifiersRoutage", resourceCulture);
            }
        }
        
        public static string SqlGetCompanyIdentifiersSirenSuffix {
            get {
                return ResourceManager.GetString("SqlGetCompanyIdentifiersSirenSuffix", resourceCulture);
            }
        }
        
        public static string SqlGetContactDossier {
            get {
                return ResourceManager.GetString("SqlGetContactDossier", resourceCulture);
            }
        }
        
        public static string SqlGetContactTiers {
            get {
                return ResourceManager.GetString("SqlGetContactTiers", resourceCulture);
            }
        }
        
        public static string SqlGetCountListContactTiersChunk {
            get {
                return ResourceManager.GetString("SqlGetCountListContactTiersChunk", resourceCulture);
            }
        }
        
        public static string SqlGetDateCreationTiersFromDate {
            get {
                return ResourceManager.GetString("SqlGetDateCreationTiersFromDate", resourceCulture);
            }
        }
        
        public static string SqlGetDoPieceAndTypeByDocEnteteGuid {
            get {
                return ResourceManager.GetString("SqlGetDoPieceAndTypeByDocEnteteGuid", resourceCulture);
            }
        }
        
        public static string SqlGetDoPiecesAndTypesByDocEnteteGuids {
            get {
                return ResourceManager.GetString("SqlGetDoPiecesAndTypesByDocEnteteGuids", resourceCulture);
            }
        }
        
        public static string SqlGetDossierSxp {
            get {
                return ResourceManager.GetString("SqlGetDossierSxp", resourceCulture);
            }
        }
        
        public static string SqlGetDoTypeFromDoPieceInvoice {
            get {
                return ResourceManager.GetString("SqlGetDoTypeFromDoPieceInvoice", resourceCulture);
            }
        }
        
        public static string SqlGetEcNoByEcritureCGuid {
            get {
                return ResourceManager.GetString("SqlGetEcNoByEcritureCGuid", resourceCulture);
            }
        }
        
        public static string SqlGetEcNosByEcritureCGuids {
            get {
                return ResourceManager.GetString("SqlGetEcNosByEcritureCGuids", resourceCulture);
            }
        }
        
        public static string SqlGetEReportingApplIdsBySubmission {
            get {
                return ResourceManager.GetString("SqlGetEReportingApplIdsBySubmission", resourceCulture);
            }
        }
        
        public static string SqlGetEReportingCalendar {
            get {
                return ResourceManager.GetString("SqlGetEReportingCalendar", resourceCulture);
            }
        }
        
        public static string SqlGetEReportingSubmissionStatus {
            get {
                return ResourceManager.GetString("SqlGetEReportingSubmissionStatus", resourceCulture);
            }
        }
        
        public static string SqlGetFileTableRootPath {
            get {
                return ResourceManager.GetString("SqlGetFileTableRootPath", resourceCulture);
            }
        }
        
        public static string SqlGetInvoiceIdSN {
            get {
                return ResourceManager.GetString("SqlGetInvoiceIdSN", resourceCulture);
            }
        }
        
        public static string SqlGetInvoicesPayment {
            get {
                return ResourceManager.GetString("SqlGetInvoicesPayment", resourceCulture);
            }
        }
        
        public static string SqlGetListContactTiers {
            get {
                return ResourceManager.GetString("SqlGetListContactTiers", resourceCulture);
            }
        }
        
        public static string SqlGetListContactTiersChunk {
            get {
                return ResourceManager.GetString("SqlGetListContactTiersChunk", resourceCulture);
            }
        }
        
        public static string SqlGetListContactTiersCompanyChunk {
            get {
                return ResourceManager.GetString("SqlGetListContactTiersCompanyChunk", resourceCulture);
            }
        }
        
        public static string SqlGetListContactTiersForTiersCreatedChunk {
            get {
                return ResourceManager.GetString("SqlGetListContactTiersForTiersCreatedChunk", resourceCulture);
            }
        }
        
        public static string SqlGetListDeletedElement {
            get {
                return ResourceManager.GetString("SqlGetListDeletedElement", resourceCulture);
            }
        }
        
        public static string SqlGetListDocIdSnEmpty {
            get {
                return ResourceManager.GetString("SqlGetListDocIdSnEmpty", resourceCulture);
            }
        }
        
        public static string SqlGetListEReportingTaskQueue {
            get {
                return ResourceManager.GetString("SqlGetListEReportingTaskQueue", resourceCulture);
            }
        }
        
        public static string SqlGetListInvoiceRangeDateTaskQueue {
            get {
                return ResourceManager.GetString("SqlGetListInvoiceRangeDateTaskQueue", resourceCulture);
            }
        }
        
        public static string SqlGetListPayment {
            get {
                return ResourceManager.GetString("SqlGetListPayment", resourceCulture);
            }
        }
        
        public static string SqlGetListPaymentApplied {
            get {
                return ResourceManager.GetString("SqlGetListPaymentApplied", resourceCulture);
            }
        }
        
        public static string SqlGetListThirdParty {
            get {
                return ResourceManager.GetString("SqlGetListThirdParty", resourceCulture);
            }
        }
        
        public static string SqlGetListThirdPartyDateModifWithContact {
            get {
                return ResourceManager.GetString("SqlGetListThirdPartyDateModifWithContact", resourceCulture);
            }
        }
        
        public static string SqlGetMotifRefus {
            get {
                return ResourceManager.GetString("SqlGetMotifRefus", resourceCulture);
            }
        }
        
        public static string SqlGetNotificationQueueFromOrder {
            get {
                return ResourceManager.GetString("SqlGetNotificationQueueFromOrder", resourceCulture);
            }
        }
        
        public static string SqlGetPaymentTenderType {
            get {
                return ResourceManager.GetString("SqlGetPaymentTenderType", resourceCulture);
            }
        }
        
        public static string SqlGetPaymentUnAppliedAmount {
            get {
                return ResourceManager.GetString("SqlGetPaymentUnAppliedAmount", resourceCulture);
            }
        }
        
        public static string SqlGetPieceFromInvoiceErpKey {
            get {
                return ResourceManager.GetString("SqlGetPieceFromInvoiceErpKey", resourceCulture);
            }
        }
        
        public static string SqlGetSettings {
            get {
                return ResourceManager.GetString("SqlGetSettings", resourceCulture);
            }
        }
        
        public static string SqlGetStatusInvoiceECDocDnFromDNId {
            get {
                return ResourceManager.GetString("SqlGetStatusInvoiceECDocDnFromDNId", resourceCulture);
            }
        }
        
        public static string SqlGetStatusInvoiceECDocDnFromPieceVente {
            get {
                return ResourceManager.GetString("SqlGetStatusInvoiceECDocDnFromPieceVente", resourceCulture);
            }
        }
        
        public static string SqlGetStreamFileNamePath {
            get {
                return ResourceManager.GetString("SqlGetStreamFileNamePath", resourceCulture);
            }
        }
        
        public static string SqlGetStreamId {
            get {
                return ResourceManager.GetString("SqlGetStreamId", resourceCulture);
            }
        }
        
        public static string SqlGetTask {
            get {
                return ResourceManager.GetString("SqlGetTask", resourceCulture);
            }
        }
        
        public static string SqlGetTaskQueueParameters {
            get {
                return ResourceManager.GetString("SqlGetTaskQueueParameters", resourceCulture);
            }
        }
        
        public static string SqlGetTestNotif {
            get {
                return ResourceManager.GetString("SqlGetTestNotif", resourceCulture);
            }
        }
        
        public static string SqlGetTiersdentifiersRoutage {
            get {
                return ResourceManager.GetString("SqlGetTiersdentifiersRoutage", resourceCulture);
            }
        }
        
        public static string SqlGetTiersdentifiersSirenSuffix {
            get {
                return ResourceManager.GetString("SqlGetTiersdentifiersSirenSuffix", resourceCulture);
            }
        }
        
        public static string SqlInsertInvoiceTmpSync {
            get {
                return ResourceManager.GetString("SqlInsertInvoiceTmpSync", resourceCulture);
            }
        }
        
        public static string SqlInsertTaskQueueEventIfNotExist {
            get {
                return ResourceManager.GetString("SqlInsertTaskQueueEventIfNotExist", resourceCulture);
            }
        }
        
        public static string SqlOnlineAddStreamId {
            get {
                return ResourceManager.GetString("SqlOnlineAddStreamId", resourceCulture);
            }
        }
        
        public static string SqlOnlineGetStreamFileNamePath {
            get {
                return ResourceManager.GetString("SqlOnlineGetStreamFileNamePath", resourceCulture);
            }
        }
        
        public static string SqlSelectCompany {
            get {
                return ResourceManager.GetString("SqlSelectCompany", resourceCulture);
            }
        }
        
        public static string SQLSelectEServices {
            get {
                return ResourceManager.GetString("SQLSelectEServices", resourceCulture);
            }
        }
        
        public static string SqlSelectRegisteredSNCompany {
            get {
                return ResourceManager.GetString("SqlSelectRegisteredSNCompany", resourceCulture);
            }
        }
        
        public static string SqlSelectTaskNotInOder {
            get {
                return ResourceManager.GetString("SqlSelectTaskNotInOder", resourceCulture);
            }
        }
        
        public static string SqlSetSettings {
            get {
                return ResourceManager.GetString("SqlSetSettings", resourceCulture);
            }
        }
        
        public static string SqlSetSigningKey {
            get {
                return ResourceManager.GetString("SqlSetSigningKey", resourceCulture);
            }
        }
        
        public static string SqlSigningKey {
            get {
                return ResourceManager.GetString("SqlSigningKey", resourceCulture);
            }
        }
        
        public static string SqlUpdateCReglementDateModification {
            get {
                return ResourceManager.GetString("SqlUpdateCReglementDateModification", resourceCulture);
            }
        }
        
        public static string SqlUpdateDnIdEcDocDnAchat {
            get {
                return ResourceManager.GetString("SqlUpdateDnIdEcDocDnAchat", resourceCulture);
            }
        }
        
        public static string SqlUpdateDnIdEcDocDnVente {
            get {
                return ResourceManager.GetString("SqlUpdateDnIdEcDocDnVente", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingCalendarSnId {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingCalendarSnId", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingCalendarSnIdAndPrevId {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingCalendarSnIdAndPrevId", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingECDeclStatus {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingECDeclStatus", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingECDocDnStatus {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingECDocDnStatus", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingECDocDnStatusByEcNo {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingECDocDnStatusByEcNo", resourceCulture);
            }
        }
        
        public static string SqlUpdateEReportingSubmissionsFilesSubId {
            get {
                return ResourceManager.GetString("SqlUpdateEReportingSubmissionsFilesSubId", resourceCulture);
            }
        }
        
        public static string SqlUpdatePaymentStatus {
            get {
                return ResourceManager.GetString("SqlUpdatePaymentStatus", resourceCulture);
            }
        }
        
        public static string SqlUpdateReglEchDateModification {
            get {
                return ResourceManager.GetString("SqlUpdateReglEchDateModification", resourceCulture);
            }
        }
        
        public static string SqlUpdateStatusCommentEcDocDn {
            get {
                return ResourceManager.GetString("SqlUpdateStatusCommentEcDocDn", resourceCulture);
            }
        }
        
        public static string SqlUpdateStatusEAndOthersCDocDnAsyncFromSnId {
            get {
                return ResourceManager.GetString("SqlUpdateStatusEAndOthersCDocDnAsyncFromSnId", resourceCulture);
            }
        }
        
        public static string SqlUpdateStatusECDocDnAsyncAchat {
            get {
                return ResourceManager.GetString("SqlUpdateStatusECDocDnAsyncAchat", resourceCulture);
            }
        }
        
        public static string SqlUpdateStatusECDocDnAsyncVente {
            get {
                return ResourceManager.GetString("SqlUpdateStatusECDocDnAsyncVente", resourceCulture);
            }
        }
        
        public static string SqlUpdateTask {
            get {
                return ResourceManager.GetString("SqlUpdateTask", resourceCulture);
            }
        }
        
        public static string SqlUpdateTaskQueueInvoicesStatus1 {
            get {
                return ResourceManager.GetString("SqlUpdateTaskQueueInvoicesStatus1", resourceCulture);
            }
        }
        
        public static string SqlUpsertEReportingSubmission {
            get {
                return ResourceManager.GetString("SqlUpsertEReportingSubmission", resourceCulture);
            }
        }
    }
}
