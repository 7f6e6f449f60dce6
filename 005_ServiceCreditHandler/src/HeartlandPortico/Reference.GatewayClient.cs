namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosResponseVer10Transaction : object, System.ComponentModel.INotifyPropertyChanged {
        
        private object itemField;
        
        private ItemChoiceType2 itemElementNameField;

        [System.Xml.Serialization.XmlElementAttribute("AddAttachment", typeof(object), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentAuth", typeof(PosAltPayAuthRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCapture", typeof(PosAltPayCaptureRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCreateAuth", typeof(PosAltPayCreateAuthRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentCreateSession", typeof(PosAltPayCreateSessRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentOrder", typeof(PosAltPayOrderRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentReturn", typeof(PosAltPayReturnRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentReversal", typeof(PosAltPayReversalRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentSale", typeof(PosAltPaySaleRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentSessionInfo", typeof(PosAltPaySessionInfoRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AltPaymentVoid", typeof(PosAltPayVoidRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticate", typeof(PosAuthenticateRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BNPLCreateOrder", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BatchClose", typeof(PosBatchCloseRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CancelImpersonation", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CashReturn", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CashSale", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckQuery", typeof(PosCheckQueryRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckSale", typeof(PosCheckSaleRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CheckVoid", typeof(PosCheckVoidRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ChipCardDecline", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAccountVerify", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAddToBatch", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAdditionalAuth", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditAuth", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCPCEdit", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCapture", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditIPQuery", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditIncrementalAuth", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditOfflineAuth", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditOfflineSale", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditReturn", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditReversal", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditSale", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditTxnEdit", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditVoid", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAddToBatch", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAddValue", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitAuth", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitBalanceInquiry", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitReturn", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitReversal", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DebitSale", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTBalanceInquiry", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTCashBackPurchase", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTCashBenefitWithdrawal", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSPurchase", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSReturn", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTFSReversal", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EBTVoucherPurchase", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EndToEndTest", typeof(object), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FindTransactions", typeof(FindTransactionsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetAttachments", typeof(PosGetAttachmentsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetTransactionStatus", typeof(PosGetTransactionStatusRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetUserDeviceSettings", typeof(PosGetUserDeviceSettingsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GetUserSettings", typeof(PosGetUserSettingsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardActivate", typeof(PosGiftCardActivateRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardAddValue", typeof(PosGiftCardAddValueRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardAlias", typeof(PosGiftCardAliasRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardBalance", typeof(PosGiftCardBalanceRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardCurrentDayTotals", typeof(GiftCardTotalsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardDeactivate", typeof(PosGiftCardDeactivateRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardPreviousDayTotals", typeof(GiftCardTotalsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReplace", typeof(PosGiftCardReplaceRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReversal", typeof(PosGiftCardReversalRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardReward", typeof(PosGiftCardRewardRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardSale", typeof(PosGiftCardSaleRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardTip", typeof(PosGiftCardTipRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("GiftCardVoid", typeof(PosGiftCardVoidRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Impersonate", typeof(PosImpersonateRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("InteracDeviceKeys", typeof(PosInteracDeviceKeysRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("InvalidateAuthentication", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ManageSettings", typeof(ManageSettingsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ManageUsers", typeof(PosManageUsersRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ParameterDownload", typeof(PosParameterDownloadRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PrePaidAddValue", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PrePaidBalanceInquiry", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecurringBilling", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecurringBillingAuth", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportActivity", typeof(PosReportActivityRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchDetail", typeof(PosReportBatchDetailRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchHistory", typeof(PosReportBatchHistoryRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportBatchSummary", typeof(PosReportBatchSummaryRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportOpenAuths", typeof(PosReportOpenAuthsRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportSearch", typeof(PosReportSearchRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ReportTxnDetail", typeof(PosReportTxnDetailRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RewardCashQuery", typeof(PosRewardCashQueryRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RewardCashRedeem", typeof(PosRewardCashRedeemRspType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SendFunds", typeof(AuthRspStatusType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SendReceipt", typeof(object), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TestCredentials", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TokenUpdaterHistory", typeof(PosTokenUpdaterHistoryRspType), Order=0)]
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
        public ItemChoiceType2 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DoTransactionRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Hps.Exchange.PosGateway", Order=0)]
        public PosRequest PosRequest;

        /// <remarks/>
        public DoTransactionRequest() {
        }

        /// <remarks/>
        public DoTransactionRequest(PosRequest PosRequest) {
            this.PosRequest = PosRequest;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DoTransactionResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Hps.Exchange.PosGateway", Order=0)]
        public PosResponse PosResponse;

        /// <remarks/>
        public DoTransactionResponse() {
        }

        /// <remarks/>
        public DoTransactionResponse(PosResponse PosResponse) {
            this.PosResponse = PosResponse;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ActivationRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ActivationRequestHeader headerField;
        
        private ApiKeyActivationRequest activationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ActivationRequestHeader Header {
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
        public ApiKeyActivationRequest Activation {
            get {
                return this.activationField;
            }
            set {
                this.activationField = value;
                this.RaisePropertyChanged("Activation");
            }
        }
        
        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ActivationResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ActivationResponseHeader headerField;
        
        private ApiKeyActivationResponse resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ActivationResponseHeader Header {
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
        public ApiKeyActivationResponse Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DoApiKeyActivationRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService", Order=0)]
        public ActivationRequest ActivationRequest;

        /// <remarks/>
        public DoApiKeyActivationRequest() {
        }

        /// <remarks/>
        public DoApiKeyActivationRequest(ActivationRequest ActivationRequest) {
            this.ActivationRequest = ActivationRequest;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DoApiKeyActivationResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService", Order=0)]
        public ActivationResponse ActivationResponse;

        /// <remarks/>
        public DoApiKeyActivationResponse() {
        }

        /// <remarks/>
        public DoApiKeyActivationResponse(ActivationResponse ActivationResponse) {
            this.ActivationResponse = ActivationResponse;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PosGatewayInterfaceClient : System.ServiceModel.ClientBase<PosGatewayInterface>, PosGatewayInterface {
        
        /// <remarks/>
        public PosGatewayInterfaceClient() {
        }
        
        /// <remarks/>
        public PosGatewayInterfaceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public PosGatewayInterfaceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PosGatewayInterfaceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PosGatewayInterfaceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DoTransactionResponse PosGatewayInterface.DoTransaction(DoTransactionRequest request) {
            return base.Channel.DoTransaction(request);
        }
        
        /// <remarks/>
        public PosResponse DoTransaction(PosRequest PosRequest) {
            DoTransactionRequest inValue = new DoTransactionRequest();
            inValue.PosRequest = PosRequest;
            DoTransactionResponse retVal = ((PosGatewayInterface)(this)).DoTransaction(inValue);
            return retVal.PosResponse;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DoTransactionResponse> PosGatewayInterface.DoTransactionAsync(DoTransactionRequest request) {
            return base.Channel.DoTransactionAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<DoTransactionResponse> DoTransactionAsync(PosRequest PosRequest) {
            DoTransactionRequest inValue = new DoTransactionRequest();
            inValue.PosRequest = PosRequest;
            return ((PosGatewayInterface)(this)).DoTransactionAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DoApiKeyActivationResponse PosGatewayInterface.DoApiKeyActivation(DoApiKeyActivationRequest request) {
            return base.Channel.DoApiKeyActivation(request);
        }
        
        /// <remarks/>
        public ActivationResponse DoApiKeyActivation(ActivationRequest ActivationRequest) {
            DoApiKeyActivationRequest inValue = new DoApiKeyActivationRequest();
            inValue.ActivationRequest = ActivationRequest;
            DoApiKeyActivationResponse retVal = ((PosGatewayInterface)(this)).DoApiKeyActivation(inValue);
            return retVal.ActivationResponse;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DoApiKeyActivationResponse> PosGatewayInterface.DoApiKeyActivationAsync(DoApiKeyActivationRequest request) {
            return base.Channel.DoApiKeyActivationAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<DoApiKeyActivationResponse> DoApiKeyActivationAsync(ActivationRequest ActivationRequest) {
            DoApiKeyActivationRequest inValue = new DoApiKeyActivationRequest();
            inValue.ActivationRequest = ActivationRequest;
            return ((PosGatewayInterface)(this)).DoApiKeyActivationAsync(inValue);
        }
    }
}
