namespace Supervisor100.Models.DorneNoModels
{
    /// <summary>
    /// Payment record synced to the network. Amounts are double with no rounding, and the
    /// base-currency amounts are stored rather than derived, so nothing keeps them equal to amount
    /// times CurrencyRate.
    /// </summary>
    public class SNPaymentModel : UpdateSyncModel
    {
        #region Propri√©t√©s 

        /// <summary>
        /// Cl√© ERP de la facture
        /// </summary>
        public string ErpKey { get; set; } = default!;
        /// <summary>
        /// cl√© ERP de la soci√©t√© (identifiant unique dans le syst√®me Sage)
        /// </summary>
        public string CompanyErpKey { get; set; } = default!;
        /// <summary>
        /// 1 (Customer payment) or 2(Customer refund) Pour l'instant on ne g√®re que les 1
        /// </summary>
        public string PaymentType { get; set; } = default!;
        /// <summary>
        /// Indicateur si le paiement est ouvert. Pour l'instant on ne syncronise que les paiements/r√®glements ouverts
        /// </summary>
        public bool IsOpen { get; set; } = default!;
        /// <summary>
        /// Date du paiement
        /// </summary>
        public DateTime PaymentDate { get; set; } = default!;
        /// <summary>
        /// Date de validation du r√®glement
        /// </summary>
        public DateTime PostDate { get; set; } = default!;
        /// <summary>
        /// Montant du r√®glement
        /// </summary>
        public double PaymentAmount { get; set; } = default!;
        /// <summary>
        /// Montant non utilis√© pour √™tre r√©gl√© aux factures
        /// </summary>
        public double UnappliedAmount { get; set; } = default!;
        /// <summary>
        /// taux de change de la transaction
        /// </summary>
        public double CurrencyRate { get; set; } = default!;
        /// <summary>
        ///  Montant du r√®glement exprim√© en monnaie de base
        /// </summary>
        public double BaseCurrencyPaymentAmount { get; set; } = default!;
        /// <summary>
        /// Montant non utilis√© du r√®glement exprim√© en monnaie de base
        /// </summary>
        public double BaseCurrencyUnappliedAmount { get; set; } = default!;
        /// <summary>
        /// Cl√© r√©seau de dossier Sage. Il s‚Äôagit d‚Äôun identifiant unique qui peut √™tre affect√© √† un client DorneNo, donne un acc√®s de lecture sur les objets associ√©s √† ce dossier Sage
        /// </summary>
        public string CompanyNetworkId { get; set; } = default!;
        /// <summary>
        /// CASH	Cash
        /// ACCT	Account Tender
        /// ACH	ACH
        /// ADVA	Cash Advance
        /// AMEX	Amex
        /// CASH	Cash
        /// BANK	Bank Draft
        /// CCRD	Credit Card
        /// CHECK	Check
        /// COD	COD
        /// CREDM	Credit Memo
        /// DBTM	Debit Memo
        /// DISC	Discount Invoice
        /// DISCV	Experidoscv
        /// DOLLAR	Dollar
        /// DRAFT	Draft
        /// TTORDR	TT Order
        /// EFT	EFT
        /// EXCHANGE	Exchange
        /// EXPRESS	Express Check
        /// FACTOR	Factoring
        /// FOREIGN	Foreign Payment
        /// GIFT	Gift Certificate
        /// INTRCPNY	Intercompany
        /// MASTER	Mastercard
        /// Memo	Memo
        /// MONEY	MoneyGram
        /// MONEY OR	Money Order
        /// OTHER	Other
        /// PERSONL	Personal Check
        /// PREPAID	Prepaid
        /// PROMO	Promo Code
        /// PTCASH	Petty Cash
        /// SHORTAGE	Shortage
        /// TICKET	Ticket
        /// TRACE	Traceback
        /// UPS COD	UPS COD
        /// VISA	Visa
        /// WEU	WEU
        /// WIRE	Wire
        /// WU BP	WU Business Payment
        /// WU MT	WU Money Transfer
        /// WUINT	Western Union International
        /// </summary>
        public string TenderType { get; set; } = default!;
        /// <summary>
        /// Memo Text
        /// </summary>
        public string MemoText { get; set; } = default!;
        /// <summary>
        /// Code ISO de la devise de mod√®le
        /// </summary>
        public string CurrencyCode { get; set; } = default!;
        /// <summary>
        /// Reference
        /// </summary>
        public string ReferenceCode { get; set; } = default!;
        /// <summary>
        /// Date de cr√©ation
        /// </summary>
        public DateTime? Created{ get; set; } = default!;
        /// <summary>
        /// Date de mise √  jour
        /// </summary>
        public DateTime? Modified { get; set; } = default!;
        #endregion
    }
}
