namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public partial class SearchCriteriaType : object, System.ComponentModel.INotifyPropertyChanged {
        private System.DateTime startUtcDTField;
        
        private bool startUtcDTFieldSpecified;
        
        private System.DateTime endUtcDTField;
        
        private bool endUtcDTFieldSpecified;
        
        private string authCodeField;
        
        private string cardHolderLastNameField;
        
        private string cardHolderFirstNameField;
        
        private string cardNbrFirstSixField;
        
        private string cardNbrLastFourField;
        
        private string invoiceNbrField;
        
        private string cardHolderPONbrField;
        
        private string customerIDField;
        
        private SearchCriteriaTypeServiceName[] serviceNameField;
        
        private paymentTypeType[] paymentTypeField;
        
        private CardTypeType[] cardTypeField;
        
        private SearchCriteriaTypeIssuerResult issuerResultField;
        
        private bool issuerResultFieldSpecified;
        
        private decimal settlementAmtField;
        
        private bool settlementAmtFieldSpecified;
        
        private string issTxnIdField;
        
        private string refNbrField;
        
        private string userNameField;
        
        private string clerkIDField;
        
        private int batchSeqNbrField;
        
        private bool batchSeqNbrFieldSpecified;
        
        private int batchIdField;
        
        private bool batchIdFieldSpecified;
        
        private string siteTraceField;
        
        private string displayNameField;
        
        private string clientTxnIdField;
        
        private string uniqueDeviceIdField;
        
        private string acctNbrLastFourField;
        
        private string bankRoutingNbrField;
        
        private string checkNbrField;
        
        private string checkFirstNameField;
        
        private string checkLastNameField;
        
        private string checkNameField;
        
        private currencyType giftCurrencyField;
        
        private bool giftCurrencyFieldSpecified;
        
        private string giftMaskedAliasField;
        
        private booleanType oneTimeField;
        
        private bool oneTimeFieldSpecified;
        
        private string paymentMethodKeyField;
        
        private string scheduleIDField;
        
        private string buyerEmailAddressField;
        
        private string altPaymentStatusField;
        
        private booleanType fullyCapturedIndField;
        
        private bool fullyCapturedIndFieldSpecified;
        
        private string cardBrandTxnIdField;
        
        private int siteIdField;
        
        private bool siteIdFieldSpecified;
        
        private int deviceIdField;
        
        private bool deviceIdFieldSpecified;
        
        private booleanType sAFIndicatorField;
        
        private bool sAFIndicatorFieldSpecified;
        
        private booleanType currencyOptOutFlagField;
        
        private bool currencyOptOutFlagFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime StartUtcDT {
            get {
                return this.startUtcDTField;
            }
            set {
                this.startUtcDTField = value;
                this.RaisePropertyChanged("StartUtcDT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartUtcDTSpecified {
            get {
                return this.startUtcDTFieldSpecified;
            }
            set {
                this.startUtcDTFieldSpecified = value;
                this.RaisePropertyChanged("StartUtcDTSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime EndUtcDT {
            get {
                return this.endUtcDTField;
            }
            set {
                this.endUtcDTField = value;
                this.RaisePropertyChanged("EndUtcDT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndUtcDTSpecified {
            get {
                return this.endUtcDTFieldSpecified;
            }
            set {
                this.endUtcDTFieldSpecified = value;
                this.RaisePropertyChanged("EndUtcDTSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CardHolderLastName {
            get {
                return this.cardHolderLastNameField;
            }
            set {
                this.cardHolderLastNameField = value;
                this.RaisePropertyChanged("CardHolderLastName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CardHolderFirstName {
            get {
                return this.cardHolderFirstNameField;
            }
            set {
                this.cardHolderFirstNameField = value;
                this.RaisePropertyChanged("CardHolderFirstName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string CardNbrFirstSix {
            get {
                return this.cardNbrFirstSixField;
            }
            set {
                this.cardNbrFirstSixField = value;
                this.RaisePropertyChanged("CardNbrFirstSix");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CardNbrLastFour {
            get {
                return this.cardNbrLastFourField;
            }
            set {
                this.cardNbrLastFourField = value;
                this.RaisePropertyChanged("CardNbrLastFour");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string InvoiceNbr {
            get {
                return this.invoiceNbrField;
            }
            set {
                this.invoiceNbrField = value;
                this.RaisePropertyChanged("InvoiceNbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string CardHolderPONbr {
            get {
                return this.cardHolderPONbrField;
            }
            set {
                this.cardHolderPONbrField = value;
                this.RaisePropertyChanged("CardHolderPONbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string CustomerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
                this.RaisePropertyChanged("CustomerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ServiceName", Order=10)]
        public SearchCriteriaTypeServiceName[] ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
                this.RaisePropertyChanged("ServiceName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PaymentType", Order=11)]
        public paymentTypeType[] PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
                this.RaisePropertyChanged("PaymentType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CardType", Order=12)]
        public CardTypeType[] CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
                this.RaisePropertyChanged("CardType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public SearchCriteriaTypeIssuerResult IssuerResult {
            get {
                return this.issuerResultField;
            }
            set {
                this.issuerResultField = value;
                this.RaisePropertyChanged("IssuerResult");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssuerResultSpecified {
            get {
                return this.issuerResultFieldSpecified;
            }
            set {
                this.issuerResultFieldSpecified = value;
                this.RaisePropertyChanged("IssuerResultSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal SettlementAmt {
            get {
                return this.settlementAmtField;
            }
            set {
                this.settlementAmtField = value;
                this.RaisePropertyChanged("SettlementAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SettlementAmtSpecified {
            get {
                return this.settlementAmtFieldSpecified;
            }
            set {
                this.settlementAmtFieldSpecified = value;
                this.RaisePropertyChanged("SettlementAmtSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string IssTxnId {
            get {
                return this.issTxnIdField;
            }
            set {
                this.issTxnIdField = value;
                this.RaisePropertyChanged("IssTxnId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string RefNbr {
            get {
                return this.refNbrField;
            }
            set {
                this.refNbrField = value;
                this.RaisePropertyChanged("RefNbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string ClerkID {
            get {
                return this.clerkIDField;
            }
            set {
                this.clerkIDField = value;
                this.RaisePropertyChanged("ClerkID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public int BatchSeqNbr {
            get {
                return this.batchSeqNbrField;
            }
            set {
                this.batchSeqNbrField = value;
                this.RaisePropertyChanged("BatchSeqNbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BatchSeqNbrSpecified {
            get {
                return this.batchSeqNbrFieldSpecified;
            }
            set {
                this.batchSeqNbrFieldSpecified = value;
                this.RaisePropertyChanged("BatchSeqNbrSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public int BatchId {
            get {
                return this.batchIdField;
            }
            set {
                this.batchIdField = value;
                this.RaisePropertyChanged("BatchId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BatchIdSpecified {
            get {
                return this.batchIdFieldSpecified;
            }
            set {
                this.batchIdFieldSpecified = value;
                this.RaisePropertyChanged("BatchIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string SiteTrace {
            get {
                return this.siteTraceField;
            }
            set {
                this.siteTraceField = value;
                this.RaisePropertyChanged("SiteTrace");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
                this.RaisePropertyChanged("DisplayName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string ClientTxnId {
            get {
                return this.clientTxnIdField;
            }
            set {
                this.clientTxnIdField = value;
                this.RaisePropertyChanged("ClientTxnId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string UniqueDeviceId {
            get {
                return this.uniqueDeviceIdField;
            }
            set {
                this.uniqueDeviceIdField = value;
                this.RaisePropertyChanged("UniqueDeviceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string AcctNbrLastFour {
            get {
                return this.acctNbrLastFourField;
            }
            set {
                this.acctNbrLastFourField = value;
                this.RaisePropertyChanged("AcctNbrLastFour");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string BankRoutingNbr {
            get {
                return this.bankRoutingNbrField;
            }
            set {
                this.bankRoutingNbrField = value;
                this.RaisePropertyChanged("BankRoutingNbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string CheckNbr {
            get {
                return this.checkNbrField;
            }
            set {
                this.checkNbrField = value;
                this.RaisePropertyChanged("CheckNbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string CheckFirstName {
            get {
                return this.checkFirstNameField;
            }
            set {
                this.checkFirstNameField = value;
                this.RaisePropertyChanged("CheckFirstName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string CheckLastName {
            get {
                return this.checkLastNameField;
            }
            set {
                this.checkLastNameField = value;
                this.RaisePropertyChanged("CheckLastName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string CheckName {
            get {
                return this.checkNameField;
            }
            set {
                this.checkNameField = value;
                this.RaisePropertyChanged("CheckName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public currencyType GiftCurrency {
            get {
                return this.giftCurrencyField;
            }
            set {
                this.giftCurrencyField = value;
                this.RaisePropertyChanged("GiftCurrency");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GiftCurrencySpecified {
            get {
                return this.giftCurrencyFieldSpecified;
            }
            set {
                this.giftCurrencyFieldSpecified = value;
                this.RaisePropertyChanged("GiftCurrencySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string GiftMaskedAlias {
            get {
                return this.giftMaskedAliasField;
            }
            set {
                this.giftMaskedAliasField = value;
                this.RaisePropertyChanged("GiftMaskedAlias");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public booleanType OneTime {
            get {
                return this.oneTimeField;
            }
            set {
                this.oneTimeField = value;
                this.RaisePropertyChanged("OneTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OneTimeSpecified {
            get {
                return this.oneTimeFieldSpecified;
            }
            set {
                this.oneTimeFieldSpecified = value;
                this.RaisePropertyChanged("OneTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string PaymentMethodKey {
            get {
                return this.paymentMethodKeyField;
            }
            set {
                this.paymentMethodKeyField = value;
                this.RaisePropertyChanged("PaymentMethodKey");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string ScheduleID {
            get {
                return this.scheduleIDField;
            }
            set {
                this.scheduleIDField = value;
                this.RaisePropertyChanged("ScheduleID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string BuyerEmailAddress {
            get {
                return this.buyerEmailAddressField;
            }
            set {
                this.buyerEmailAddressField = value;
                this.RaisePropertyChanged("BuyerEmailAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string AltPaymentStatus {
            get {
                return this.altPaymentStatusField;
            }
            set {
                this.altPaymentStatusField = value;
                this.RaisePropertyChanged("AltPaymentStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public booleanType FullyCapturedInd {
            get {
                return this.fullyCapturedIndField;
            }
            set {
                this.fullyCapturedIndField = value;
                this.RaisePropertyChanged("FullyCapturedInd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FullyCapturedIndSpecified {
            get {
                return this.fullyCapturedIndFieldSpecified;
            }
            set {
                this.fullyCapturedIndFieldSpecified = value;
                this.RaisePropertyChanged("FullyCapturedIndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string CardBrandTxnId {
            get {
                return this.cardBrandTxnIdField;
            }
            set {
                this.cardBrandTxnIdField = value;
                this.RaisePropertyChanged("CardBrandTxnId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public int SiteId {
            get {
                return this.siteIdField;
            }
            set {
                this.siteIdField = value;
                this.RaisePropertyChanged("SiteId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SiteIdSpecified {
            get {
                return this.siteIdFieldSpecified;
            }
            set {
                this.siteIdFieldSpecified = value;
                this.RaisePropertyChanged("SiteIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
                this.RaisePropertyChanged("DeviceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeviceIdSpecified {
            get {
                return this.deviceIdFieldSpecified;
            }
            set {
                this.deviceIdFieldSpecified = value;
                this.RaisePropertyChanged("DeviceIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public booleanType SAFIndicator {
            get {
                return this.sAFIndicatorField;
            }
            set {
                this.sAFIndicatorField = value;
                this.RaisePropertyChanged("SAFIndicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SAFIndicatorSpecified {
            get {
                return this.sAFIndicatorFieldSpecified;
            }
            set {
                this.sAFIndicatorFieldSpecified = value;
                this.RaisePropertyChanged("SAFIndicatorSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public booleanType CurrencyOptOutFlag {
            get {
                return this.currencyOptOutFlagField;
            }
            set {
                this.currencyOptOutFlagField = value;
                this.RaisePropertyChanged("CurrencyOptOutFlag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrencyOptOutFlagSpecified {
            get {
                return this.currencyOptOutFlagFieldSpecified;
            }
            set {
                this.currencyOptOutFlagFieldSpecified = value;
                this.RaisePropertyChanged("CurrencyOptOutFlagSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public partial class FindTransactionsReqType : object, System.ComponentModel.INotifyPropertyChanged {
        private SearchCriteriaType criteriaField;
        private tzoneConversionType tzConversionField;
        private long txnIdField;
        private bool txnIdFieldSpecified;
        private booleanType findHistoryIndField;
        private bool findHistoryIndFieldSpecified;
        private string x_global_transaction_idField;
        
        public FindTransactionsReqType() {
            this.tzConversionField = tzoneConversionType.UTC;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchCriteriaType Criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
                this.RaisePropertyChanged("Criteria");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(tzoneConversionType.UTC)]
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public tzoneConversionType TzConversion {
            get {
                return this.tzConversionField;
            }
            set {
                this.tzConversionField = value;
                this.RaisePropertyChanged("TzConversion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long TxnId {
            get {
                return this.txnIdField;
            }
            set {
                this.txnIdField = value;
                this.RaisePropertyChanged("TxnId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TxnIdSpecified {
            get {
                return this.txnIdFieldSpecified;
            }
            set {
                this.txnIdFieldSpecified = value;
                this.RaisePropertyChanged("TxnIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public booleanType FindHistoryInd {
            get {
                return this.findHistoryIndField;
            }
            set {
                this.findHistoryIndField = value;
                this.RaisePropertyChanged("FindHistoryInd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FindHistoryIndSpecified {
            get {
                return this.findHistoryIndFieldSpecified;
            }
            set {
                this.findHistoryIndFieldSpecified = value;
                this.RaisePropertyChanged("FindHistoryIndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string x_global_transaction_id {
            get {
                return this.x_global_transaction_idField;
            }
            set {
                this.x_global_transaction_idField = value;
                this.RaisePropertyChanged("x_global_transaction_id");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
