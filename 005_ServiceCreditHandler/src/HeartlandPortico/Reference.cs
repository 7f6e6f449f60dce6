namespace Service.CreditHandler.HeartlandPortico
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosRequestVer10Transaction : object, System.ComponentModel.INotifyPropertyChanged {

        private object itemField;

        private ItemChoiceType1 itemElementNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AddAttachment", typeof(PosAddAttachmentReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentAuth", typeof(PosAltPayAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCapture", typeof(PosAltPayCaptureReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCreateAuth", typeof(PosAltPayCreateAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCreateSession", typeof(PosAltPayCreateSessReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentOrder", typeof(PosAltPayOrderReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentReturn", typeof(PosAltPayReturnReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentReversal", typeof(PosAltPayReversalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentSale", typeof(PosAltPaySaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentSessionInfo", typeof(PosAltPaySessionInfoReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentVoid", typeof(PosAltPayVoidReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticate", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BNPLCreateOrder", typeof(PosBNPLCreateOrderReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BatchClose", typeof(PosRequestVer10TransactionBatchClose), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CancelImpersonation", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CashReturn", typeof(PosCashReturnReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CashSale", typeof(PosCashSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckQuery", typeof(PosCheckQueryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckSale", typeof(PosCheckSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckVoid", typeof(PosCheckVoidReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ChipCardDecline", typeof(PosChipCardDeclineReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAccountVerify", typeof(PosCreditAccountVerifyReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAddToBatch", typeof(PosCreditAddToBatchReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAdditionalAuth", typeof(PosCreditAdditionalAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAuth", typeof(PosCreditAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCPCEdit", typeof(PosCreditCPCEditReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCapture", typeof(PosCreditCaptureReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditIPQuery", typeof(PosCreditIPQueryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditIncrementalAuth", typeof(PosCreditIncrementalAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditOfflineAuth", typeof(PosCreditOfflineAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditOfflineSale", typeof(PosCreditOfflineSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditReturn", typeof(PosCreditReturnReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditReversal", typeof(PosCreditReversalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditSale", typeof(PosCreditSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditTxnEdit", typeof(PosCreditTxnEditReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditVoid", typeof(PosCreditVoidReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAddToBatch", typeof(PosDebitAddToBatchReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAddValue", typeof(PosDebitAddValueReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAuth", typeof(PosDebitAuthReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitBalanceInquiry", typeof(PosDebitBalanceInquiryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitReturn", typeof(PosDebitReturnReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitReversal", typeof(PosDebitReversalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitSale", typeof(PosDebitSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTBalanceInquiry", typeof(PosEBTBalanceInquiryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTCashBackPurchase", typeof(PosEBTCashBackPurchaseReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTCashBenefitWithdrawal", typeof(PosEBTCashBenefitWithdrawalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSPurchase", typeof(PosEBTFSPurchaseReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSReturn", typeof(PosEBTFSReturnReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSReversal", typeof(PosEBTFSReversalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTVoucherPurchase", typeof(PosEBTFSVoucherReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EndToEndTest", typeof(object), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FindTransactions", typeof(FindTransactionsReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetAttachments", typeof(PosGetAttachmentReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetTransactionStatus", typeof(PosGetTransactionStatusReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetUserDeviceSettings", typeof(PosGetUserDeviceSettingsReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetUserSettings", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardActivate", typeof(PosGiftCardActivateReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardAddValue", typeof(PosGiftCardAddValueReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardAlias", typeof(PosGiftCardAliasReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardBalance", typeof(PosGiftCardBalanceReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardCurrentDayTotals", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardDeactivate", typeof(PosGiftCardDeactivateReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardPreviousDayTotals", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReplace", typeof(PosGiftCardReplaceReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReversal", typeof(PosGiftCardReversalReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReward", typeof(PosGiftCardRewardReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardSale", typeof(PosGiftCardSaleReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardTip", typeof(PosGiftCardTipReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardVoid", typeof(PosGiftCardVoidReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Impersonate", typeof(PosImpersonateReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("InteracDeviceKeys", typeof(PosInteracDeviceKeysReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("InvalidateAuthentication", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ManageSettings", typeof(ManageSettingsReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ManageTokens", typeof(ManageTokensReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ManageUsers", typeof(PosManageUsersReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("OverrideFraudDecline", typeof(PosOverrideFraudDeclineReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ParameterDownload", typeof(PosParameterDownloadReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PrePaidAddValue", typeof(PosPrePaidAddValueReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PrePaidBalanceInquiry", typeof(PosPrePaidBalanceInquiryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecurringBilling", typeof(PosRecurringBillReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecurringBillingAuth", typeof(PosRecurringBillReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportActivity", typeof(PosReportActivityReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchDetail", typeof(PosReportBatchDetailReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchHistory", typeof(PosReportBatchHistoryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchSummary", typeof(PosReportBatchSummaryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportOpenAuths", typeof(PosReportOpenAuthsReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportSearch", typeof(PosReportSearchReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportTxnDetail", typeof(PosReportTxnDetailReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RewardCashQuery", typeof(PosRewardCashQueryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RewardCashRedeem", typeof(PosRewardCashRedeemReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SendFunds", typeof(PosSendFundsReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SendReceipt", typeof(PosSendReceiptReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TestCredentials", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TokenUpdaterHistory", typeof(PosTokenUpdaterHistoryReqType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Tokenize", typeof(PosTokenizeReqType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosRequestVer10TransactionBatchClose : object, System.ComponentModel.INotifyPropertyChanged {

        private int deviceIdField;

        private bool deviceIdFieldSpecified;

        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int deviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
                this.RaisePropertyChanged("deviceId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deviceIdSpecified {
            get {
                return this.deviceIdFieldSpecified;
            }
            set {
                this.deviceIdFieldSpecified = value;
                this.RaisePropertyChanged("deviceIdSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosResponse : object, System.ComponentModel.INotifyPropertyChanged {

        private PosResponseVer10 ver10Field;

        private string rootUrlField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ver1.0", Order=0)]
        public PosResponseVer10 Ver10 {
            get {
                return this.ver10Field;
            }
            set {
                this.ver10Field = value;
                this.RaisePropertyChanged("Ver10");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rootUrl {
            get {
                return this.rootUrlField;
            }
            set {
                this.rootUrlField = value;
                this.RaisePropertyChanged("rootUrl");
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosResponseVer10 : object, System.ComponentModel.INotifyPropertyChanged {

        private PosResponseVer10Header headerField;

        private PosResponseVer10Transaction transactionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PosResponseVer10Header Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
                this.RaisePropertyChanged("Header");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PosResponseVer10Transaction Transaction {
            get {
                return this.transactionField;
            }
            set {
                this.transactionField = value;
                this.RaisePropertyChanged("Transaction");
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosResponseVer10Header : object, System.ComponentModel.INotifyPropertyChanged {

        private int licenseIdField;

        private bool licenseIdFieldSpecified;

        private int siteIdField;

        private bool siteIdFieldSpecified;

        private int deviceIdField;

        private bool deviceIdFieldSpecified;

        private string siteTraceField;

        private long gatewayTxnIdField;

        private int gatewayRspCodeField;

        private string gatewayRspMsgField;

        private System.DateTime rspDTField;

        private bool rspDTFieldSpecified;

        private TokenDataRspType tokenDataField;

        private AdditionalDuplicateDataType additionalDuplicateDataField;

        private string clientTxnIdField;

        private string uniqueDeviceIdField;

        private int batchIdField;

        private bool batchIdFieldSpecified;

        private int batchSeqNbrField;

        private bool batchSeqNbrFieldSpecified;

        private booleanType pDLNotificationField;

        private bool pDLNotificationFieldSpecified;

        private string x_global_transaction_idField;

        private string x_global_transaction_sourceField;

        private string customHashField;

        private int batchItemNbrField;

        private bool batchItemNbrFieldSpecified;

        private string merchCurrencyCodeField;

        private string merchCurrencyTextField;

        private booleanType retryIndField;

        private bool retryIndFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int LicenseId {
            get {
                return this.licenseIdField;
            }
            set {
                this.licenseIdField = value;
                this.RaisePropertyChanged("LicenseId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LicenseIdSpecified {
            get {
                return this.licenseIdFieldSpecified;
            }
            set {
                this.licenseIdFieldSpecified = value;
                this.RaisePropertyChanged("LicenseIdSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long GatewayTxnId {
            get {
                return this.gatewayTxnIdField;
            }
            set {
                this.gatewayTxnIdField = value;
                this.RaisePropertyChanged("GatewayTxnId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int GatewayRspCode {
            get {
                return this.gatewayRspCodeField;
            }
            set {
                this.gatewayRspCodeField = value;
                this.RaisePropertyChanged("GatewayRspCode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string GatewayRspMsg {
            get {
                return this.gatewayRspMsgField;
            }
            set {
                this.gatewayRspMsgField = value;
                this.RaisePropertyChanged("GatewayRspMsg");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime RspDT {
            get {
                return this.rspDTField;
            }
            set {
                this.rspDTField = value;
                this.RaisePropertyChanged("RspDT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RspDTSpecified {
            get {
                return this.rspDTFieldSpecified;
            }
            set {
                this.rspDTFieldSpecified = value;
                this.RaisePropertyChanged("RspDTSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public TokenDataRspType TokenData {
            get {
                return this.tokenDataField;
            }
            set {
                this.tokenDataField = value;
                this.RaisePropertyChanged("TokenData");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public AdditionalDuplicateDataType AdditionalDuplicateData {
            get {
                return this.additionalDuplicateDataField;
            }
            set {
                this.additionalDuplicateDataField = value;
                this.RaisePropertyChanged("AdditionalDuplicateData");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public booleanType PDLNotification {
            get {
                return this.pDLNotificationField;
            }
            set {
                this.pDLNotificationField = value;
                this.RaisePropertyChanged("PDLNotification");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PDLNotificationSpecified {
            get {
                return this.pDLNotificationFieldSpecified;
            }
            set {
                this.pDLNotificationFieldSpecified = value;
                this.RaisePropertyChanged("PDLNotificationSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string x_global_transaction_id {
            get {
                return this.x_global_transaction_idField;
            }
            set {
                this.x_global_transaction_idField = value;
                this.RaisePropertyChanged("x_global_transaction_id");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string x_global_transaction_source {
            get {
                return this.x_global_transaction_sourceField;
            }
            set {
                this.x_global_transaction_sourceField = value;
                this.RaisePropertyChanged("x_global_transaction_source");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string CustomHash {
            get {
                return this.customHashField;
            }
            set {
                this.customHashField = value;
                this.RaisePropertyChanged("CustomHash");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int BatchItemNbr {
            get {
                return this.batchItemNbrField;
            }
            set {
                this.batchItemNbrField = value;
                this.RaisePropertyChanged("BatchItemNbr");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BatchItemNbrSpecified {
            get {
                return this.batchItemNbrFieldSpecified;
            }
            set {
                this.batchItemNbrFieldSpecified = value;
                this.RaisePropertyChanged("BatchItemNbrSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string MerchCurrencyCode {
            get {
                return this.merchCurrencyCodeField;
            }
            set {
                this.merchCurrencyCodeField = value;
                this.RaisePropertyChanged("MerchCurrencyCode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string MerchCurrencyText {
            get {
                return this.merchCurrencyTextField;
            }
            set {
                this.merchCurrencyTextField = value;
                this.RaisePropertyChanged("MerchCurrencyText");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public booleanType RetryInd {
            get {
                return this.retryIndField;
            }
            set {
                this.retryIndField = value;
                this.RaisePropertyChanged("RetryInd");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RetryIndSpecified {
            get {
                return this.retryIndFieldSpecified;
            }
            set {
                this.retryIndFieldSpecified = value;
                this.RaisePropertyChanged("RetryIndSpecified");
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
