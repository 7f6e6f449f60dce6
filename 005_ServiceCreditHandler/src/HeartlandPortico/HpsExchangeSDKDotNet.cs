namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public partial class CheckDataInfoType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AccountInfoType accountInfoField;
        
        private ConsumerInfoType consumerInfoField;
        
        private dataEntryModeType dataEntryModeField;
        
        private bool dataEntryModeFieldSpecified;
        
        private checkTypeType checkTypeField;
        
        private bool checkTypeFieldSpecified;
        
        private string sECCodeField;
        
        private CheckRspInfoType[] checkRspInfoField;
        
        private checkActionType checkActionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AccountInfoType AccountInfo {
            get {
                return this.accountInfoField;
            }
            set {
                this.accountInfoField = value;
                this.RaisePropertyChanged("AccountInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ConsumerInfoType ConsumerInfo {
            get {
                return this.consumerInfoField;
            }
            set {
                this.consumerInfoField = value;
                this.RaisePropertyChanged("ConsumerInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public dataEntryModeType DataEntryMode {
            get {
                return this.dataEntryModeField;
            }
            set {
                this.dataEntryModeField = value;
                this.RaisePropertyChanged("DataEntryMode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataEntryModeSpecified {
            get {
                return this.dataEntryModeFieldSpecified;
            }
            set {
                this.dataEntryModeFieldSpecified = value;
                this.RaisePropertyChanged("DataEntryModeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public checkTypeType CheckType {
            get {
                return this.checkTypeField;
            }
            set {
                this.checkTypeField = value;
                this.RaisePropertyChanged("CheckType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CheckTypeSpecified {
            get {
                return this.checkTypeFieldSpecified;
            }
            set {
                this.checkTypeFieldSpecified = value;
                this.RaisePropertyChanged("CheckTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string SECCode {
            get {
                return this.sECCodeField;
            }
            set {
                this.sECCodeField = value;
                this.RaisePropertyChanged("SECCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CheckRspInfo", Order=5)]
        public CheckRspInfoType[] CheckRspInfo {
            get {
                return this.checkRspInfoField;
            }
            set {
                this.checkRspInfoField = value;
                this.RaisePropertyChanged("CheckRspInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public checkActionType CheckAction {
            get {
                return this.checkActionField;
            }
            set {
                this.checkActionField = value;
                this.RaisePropertyChanged("CheckAction");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public partial class AutoSubstantiationReportType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private booleanType realTimeSubstantiationField;
        
        private AdditionalAmtType firstAdditionalAmtInfoField;
        
        private AdditionalAmtType secondAdditionalAmtInfoField;
        
        private AdditionalAmtType thirdAdditionalAmtInfoField;
        
        private AdditionalAmtType fourthAdditionalAmtInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public booleanType RealTimeSubstantiation {
            get {
                return this.realTimeSubstantiationField;
            }
            set {
                this.realTimeSubstantiationField = value;
                this.RaisePropertyChanged("RealTimeSubstantiation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AdditionalAmtType FirstAdditionalAmtInfo {
            get {
                return this.firstAdditionalAmtInfoField;
            }
            set {
                this.firstAdditionalAmtInfoField = value;
                this.RaisePropertyChanged("FirstAdditionalAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdditionalAmtType SecondAdditionalAmtInfo {
            get {
                return this.secondAdditionalAmtInfoField;
            }
            set {
                this.secondAdditionalAmtInfoField = value;
                this.RaisePropertyChanged("SecondAdditionalAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AdditionalAmtType ThirdAdditionalAmtInfo {
            get {
                return this.thirdAdditionalAmtInfoField;
            }
            set {
                this.thirdAdditionalAmtInfoField = value;
                this.RaisePropertyChanged("ThirdAdditionalAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AdditionalAmtType FourthAdditionalAmtInfo {
            get {
                return this.fourthAdditionalAmtInfoField;
            }
            set {
                this.fourthAdditionalAmtInfoField = value;
                this.RaisePropertyChanged("FourthAdditionalAmtInfo");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public partial class AdditionalAmtType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private amtTypeType amtTypeField;
        
        private decimal amtField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public amtTypeType AmtType {
            get {
                return this.amtTypeField;
            }
            set {
                this.amtTypeField = value;
                this.RaisePropertyChanged("AmtType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
                this.RaisePropertyChanged("Amt");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public partial class PosReportTxnDetailRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long gatewayTxnIdField;
        
        private string clientTxnIdField;
        
        private int siteIdField;
        
        private string merchNameField;
        
        private int deviceIdField;
        
        private string userNameField;
        
        private string serviceNameField;
        
        private int gatewayRspCodeField;
        
        private string gatewayRspMsgField;
        
        private System.DateTime reqUtcDTField;
        
        private System.DateTime reqDTField;
        
        private System.DateTime rspUtcDTField;
        
        private System.DateTime rspDTField;
        
        private string siteTraceField;
        
        private long originalGatewayTxnIdField;
        
        private string merchNbrField;
        
        private int termOrdinalField;
        
        private string merchAddr1Field;
        
        private string merchAddr2Field;
        
        private string merchCityField;
        
        private string merchStateField;
        
        private string merchZipField;
        
        private string merchPhoneField;
        
        private tzoneConversionType tzConversionField;
        
        private string uniqueDeviceIdField;
        
        private PosReportTxnDetailRspTypeData dataField;
        
        private string x_global_transaction_idField;
        
        private string merchAddr3Field;
        
        private int authenticatedSiteIdField;
        
        private bool authenticatedSiteIdFieldSpecified;
        
        private int authenticatedDeviceIdField;
        
        private bool authenticatedDeviceIdFieldSpecified;
        
        private string crossMidTidIndField;
        
        private CorporateDataType corporateDataField;
        
        private RewardCashDataType rewardCashDataField;
        
        private SAFDataType sAFDataField;
        
        private object sDKNameVersionField;
        
        private CurrConversionDataType currencyConversionField;
        
        private string currencyCodeAlphaField;
        
        private IPSelectedTermsReqType iPSelectedTermsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long GatewayTxnId {
            get {
                return this.gatewayTxnIdField;
            }
            set {
                this.gatewayTxnIdField = value;
                this.RaisePropertyChanged("GatewayTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ClientTxnId {
            get {
                return this.clientTxnIdField;
            }
            set {
                this.clientTxnIdField = value;
                this.RaisePropertyChanged("ClientTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int SiteId {
            get {
                return this.siteIdField;
            }
            set {
                this.siteIdField = value;
                this.RaisePropertyChanged("SiteId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string MerchName {
            get {
                return this.merchNameField;
            }
            set {
                this.merchNameField = value;
                this.RaisePropertyChanged("MerchName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
                this.RaisePropertyChanged("DeviceId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
                this.RaisePropertyChanged("ServiceName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int GatewayRspCode {
            get {
                return this.gatewayRspCodeField;
            }
            set {
                this.gatewayRspCodeField = value;
                this.RaisePropertyChanged("GatewayRspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string GatewayRspMsg {
            get {
                return this.gatewayRspMsgField;
            }
            set {
                this.gatewayRspMsgField = value;
                this.RaisePropertyChanged("GatewayRspMsg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime ReqUtcDT {
            get {
                return this.reqUtcDTField;
            }
            set {
                this.reqUtcDTField = value;
                this.RaisePropertyChanged("ReqUtcDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public System.DateTime ReqDT {
            get {
                return this.reqDTField;
            }
            set {
                this.reqDTField = value;
                this.RaisePropertyChanged("ReqDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime RspUtcDT {
            get {
                return this.rspUtcDTField;
            }
            set {
                this.rspUtcDTField = value;
                this.RaisePropertyChanged("RspUtcDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public System.DateTime RspDT {
            get {
                return this.rspDTField;
            }
            set {
                this.rspDTField = value;
                this.RaisePropertyChanged("RspDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string SiteTrace {
            get {
                return this.siteTraceField;
            }
            set {
                this.siteTraceField = value;
                this.RaisePropertyChanged("SiteTrace");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public long OriginalGatewayTxnId {
            get {
                return this.originalGatewayTxnIdField;
            }
            set {
                this.originalGatewayTxnIdField = value;
                this.RaisePropertyChanged("OriginalGatewayTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string MerchNbr {
            get {
                return this.merchNbrField;
            }
            set {
                this.merchNbrField = value;
                this.RaisePropertyChanged("MerchNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int TermOrdinal {
            get {
                return this.termOrdinalField;
            }
            set {
                this.termOrdinalField = value;
                this.RaisePropertyChanged("TermOrdinal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string MerchAddr1 {
            get {
                return this.merchAddr1Field;
            }
            set {
                this.merchAddr1Field = value;
                this.RaisePropertyChanged("MerchAddr1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string MerchAddr2 {
            get {
                return this.merchAddr2Field;
            }
            set {
                this.merchAddr2Field = value;
                this.RaisePropertyChanged("MerchAddr2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string MerchCity {
            get {
                return this.merchCityField;
            }
            set {
                this.merchCityField = value;
                this.RaisePropertyChanged("MerchCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string MerchState {
            get {
                return this.merchStateField;
            }
            set {
                this.merchStateField = value;
                this.RaisePropertyChanged("MerchState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string MerchZip {
            get {
                return this.merchZipField;
            }
            set {
                this.merchZipField = value;
                this.RaisePropertyChanged("MerchZip");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string MerchPhone {
            get {
                return this.merchPhoneField;
            }
            set {
                this.merchPhoneField = value;
                this.RaisePropertyChanged("MerchPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public tzoneConversionType TzConversion {
            get {
                return this.tzConversionField;
            }
            set {
                this.tzConversionField = value;
                this.RaisePropertyChanged("TzConversion");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public PosReportTxnDetailRspTypeData Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
                this.RaisePropertyChanged("Data");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string x_global_transaction_id {
            get {
                return this.x_global_transaction_idField;
            }
            set {
                this.x_global_transaction_idField = value;
                this.RaisePropertyChanged("x_global_transaction_id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string MerchAddr3 {
            get {
                return this.merchAddr3Field;
            }
            set {
                this.merchAddr3Field = value;
                this.RaisePropertyChanged("MerchAddr3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public int AuthenticatedSiteId {
            get {
                return this.authenticatedSiteIdField;
            }
            set {
                this.authenticatedSiteIdField = value;
                this.RaisePropertyChanged("AuthenticatedSiteId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AuthenticatedSiteIdSpecified {
            get {
                return this.authenticatedSiteIdFieldSpecified;
            }
            set {
                this.authenticatedSiteIdFieldSpecified = value;
                this.RaisePropertyChanged("AuthenticatedSiteIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public int AuthenticatedDeviceId {
            get {
                return this.authenticatedDeviceIdField;
            }
            set {
                this.authenticatedDeviceIdField = value;
                this.RaisePropertyChanged("AuthenticatedDeviceId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AuthenticatedDeviceIdSpecified {
            get {
                return this.authenticatedDeviceIdFieldSpecified;
            }
            set {
                this.authenticatedDeviceIdFieldSpecified = value;
                this.RaisePropertyChanged("AuthenticatedDeviceIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string CrossMidTidInd {
            get {
                return this.crossMidTidIndField;
            }
            set {
                this.crossMidTidIndField = value;
                this.RaisePropertyChanged("CrossMidTidInd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public CorporateDataType CorporateData {
            get {
                return this.corporateDataField;
            }
            set {
                this.corporateDataField = value;
                this.RaisePropertyChanged("CorporateData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public RewardCashDataType RewardCashData {
            get {
                return this.rewardCashDataField;
            }
            set {
                this.rewardCashDataField = value;
                this.RaisePropertyChanged("RewardCashData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public SAFDataType SAFData {
            get {
                return this.sAFDataField;
            }
            set {
                this.sAFDataField = value;
                this.RaisePropertyChanged("SAFData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public object SDKNameVersion {
            get {
                return this.sDKNameVersionField;
            }
            set {
                this.sDKNameVersionField = value;
                this.RaisePropertyChanged("SDKNameVersion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public CurrConversionDataType CurrencyConversion {
            get {
                return this.currencyConversionField;
            }
            set {
                this.currencyConversionField = value;
                this.RaisePropertyChanged("CurrencyConversion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string CurrencyCodeAlpha {
            get {
                return this.currencyCodeAlphaField;
            }
            set {
                this.currencyCodeAlphaField = value;
                this.RaisePropertyChanged("CurrencyCodeAlpha");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public IPSelectedTermsReqType IPSelectedTerms {
            get {
                return this.iPSelectedTermsField;
            }
            set {
                this.iPSelectedTermsField = value;
                this.RaisePropertyChanged("IPSelectedTerms");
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
