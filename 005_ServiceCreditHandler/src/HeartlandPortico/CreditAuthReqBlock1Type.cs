namespace Service.CreditHandler.HeartlandPortico
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CreditAuthReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long gatewayTxnIdField;
        
        private bool gatewayTxnIdFieldSpecified;
        
        private string x_global_transaction_idField;
        
        private CardDataType cardDataField;
        
        private string paymentMethodKeyField;
        
        private PaymentMethodKeyData paymentMethodKeyDataField;
        
        private decimal amtField;
        
        private amountIndicatorType amountIndicatorField;
        
        private bool amountIndicatorFieldSpecified;
        
        private decimal gratuityAmtInfoField;
        
        private bool gratuityAmtInfoFieldSpecified;
        
        private string pinBlockField;
        
        private booleanType cPCReqField;
        
        private bool cPCReqFieldSpecified;
        
        private CardHolderDataType cardHolderDataField;
        
        private DirectMktDataType directMktDataField;
        
        private booleanType allowDupField;
        
        private bool allowDupFieldSpecified;
        
        private LodgingDataType lodgingDataField;
        
        private AutoSubstantiationType autoSubstantiationField;
        
        private booleanType allowPartialAuthField;
        
        private bool allowPartialAuthFieldSpecified;
        
        private eCommerceType ecommerceField;
        
        private bool ecommerceFieldSpecified;
        
        private AdditionalTxnFieldsType additionalTxnFieldsField;
        
        private origTxnRefDataType origTxnRefDataField;
        
        private decimal convenienceAmtInfoField;
        
        private bool convenienceAmtInfoFieldSpecified;
        
        private decimal shippingAmtInfoField;
        
        private bool shippingAmtInfoFieldSpecified;
        
        private string txnDescriptorField;
        
        private decimal surchargeAmtInfoField;
        
        private bool surchargeAmtInfoFieldSpecified;
        
        private EMVDataType eMVDataField;
        
        private SecureECommerceType secureECommerceField;
        
        private TagDataType tagDataField;
        
        private CPCDataType cPCDataField;
        
        private CardOnFileDataType cardOnFileDataField;
        
        private CurrConversionDataType currencyConversionField;
        
        private booleanType billPayField;
        
        private bool billPayFieldSpecified;
        
        private Secure3DType secure3DField;
        
        private WalletDataType walletDataField;
        
        private SubMerchantDataType subMerchantDataField;
        
        private IPSelectedTermsReqType iPSelectedTermsField;
        
        private accountReferenceReqType accountReferenceReqField;
        
        private bool accountReferenceReqFieldSpecified;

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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GatewayTxnIdSpecified {
            get {
                return this.gatewayTxnIdFieldSpecified;
            }
            set {
                this.gatewayTxnIdFieldSpecified = value;
                this.RaisePropertyChanged("GatewayTxnIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string x_global_transaction_id {
            get {
                return this.x_global_transaction_idField;
            }
            set {
                this.x_global_transaction_idField = value;
                this.RaisePropertyChanged("x_global_transaction_id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CardDataType CardData {
            get {
                return this.cardDataField;
            }
            set {
                this.cardDataField = value;
                this.RaisePropertyChanged("CardData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string PaymentMethodKey {
            get {
                return this.paymentMethodKeyField;
            }
            set {
                this.paymentMethodKeyField = value;
                this.RaisePropertyChanged("PaymentMethodKey");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public PaymentMethodKeyData PaymentMethodKeyData {
            get {
                return this.paymentMethodKeyDataField;
            }
            set {
                this.paymentMethodKeyDataField = value;
                this.RaisePropertyChanged("PaymentMethodKeyData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
                this.RaisePropertyChanged("Amt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public amountIndicatorType AmountIndicator {
            get {
                return this.amountIndicatorField;
            }
            set {
                this.amountIndicatorField = value;
                this.RaisePropertyChanged("AmountIndicator");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountIndicatorSpecified {
            get {
                return this.amountIndicatorFieldSpecified;
            }
            set {
                this.amountIndicatorFieldSpecified = value;
                this.RaisePropertyChanged("AmountIndicatorSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal GratuityAmtInfo {
            get {
                return this.gratuityAmtInfoField;
            }
            set {
                this.gratuityAmtInfoField = value;
                this.RaisePropertyChanged("GratuityAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GratuityAmtInfoSpecified {
            get {
                return this.gratuityAmtInfoFieldSpecified;
            }
            set {
                this.gratuityAmtInfoFieldSpecified = value;
                this.RaisePropertyChanged("GratuityAmtInfoSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string PinBlock {
            get {
                return this.pinBlockField;
            }
            set {
                this.pinBlockField = value;
                this.RaisePropertyChanged("PinBlock");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public booleanType CPCReq {
            get {
                return this.cPCReqField;
            }
            set {
                this.cPCReqField = value;
                this.RaisePropertyChanged("CPCReq");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPCReqSpecified {
            get {
                return this.cPCReqFieldSpecified;
            }
            set {
                this.cPCReqFieldSpecified = value;
                this.RaisePropertyChanged("CPCReqSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public CardHolderDataType CardHolderData {
            get {
                return this.cardHolderDataField;
            }
            set {
                this.cardHolderDataField = value;
                this.RaisePropertyChanged("CardHolderData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public DirectMktDataType DirectMktData {
            get {
                return this.directMktDataField;
            }
            set {
                this.directMktDataField = value;
                this.RaisePropertyChanged("DirectMktData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public booleanType AllowDup {
            get {
                return this.allowDupField;
            }
            set {
                this.allowDupField = value;
                this.RaisePropertyChanged("AllowDup");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowDupSpecified {
            get {
                return this.allowDupFieldSpecified;
            }
            set {
                this.allowDupFieldSpecified = value;
                this.RaisePropertyChanged("AllowDupSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public LodgingDataType LodgingData {
            get {
                return this.lodgingDataField;
            }
            set {
                this.lodgingDataField = value;
                this.RaisePropertyChanged("LodgingData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public AutoSubstantiationType AutoSubstantiation {
            get {
                return this.autoSubstantiationField;
            }
            set {
                this.autoSubstantiationField = value;
                this.RaisePropertyChanged("AutoSubstantiation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public booleanType AllowPartialAuth {
            get {
                return this.allowPartialAuthField;
            }
            set {
                this.allowPartialAuthField = value;
                this.RaisePropertyChanged("AllowPartialAuth");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowPartialAuthSpecified {
            get {
                return this.allowPartialAuthFieldSpecified;
            }
            set {
                this.allowPartialAuthFieldSpecified = value;
                this.RaisePropertyChanged("AllowPartialAuthSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public eCommerceType Ecommerce {
            get {
                return this.ecommerceField;
            }
            set {
                this.ecommerceField = value;
                this.RaisePropertyChanged("Ecommerce");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EcommerceSpecified {
            get {
                return this.ecommerceFieldSpecified;
            }
            set {
                this.ecommerceFieldSpecified = value;
                this.RaisePropertyChanged("EcommerceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public AdditionalTxnFieldsType AdditionalTxnFields {
            get {
                return this.additionalTxnFieldsField;
            }
            set {
                this.additionalTxnFieldsField = value;
                this.RaisePropertyChanged("AdditionalTxnFields");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public origTxnRefDataType OrigTxnRefData {
            get {
                return this.origTxnRefDataField;
            }
            set {
                this.origTxnRefDataField = value;
                this.RaisePropertyChanged("OrigTxnRefData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal ConvenienceAmtInfo {
            get {
                return this.convenienceAmtInfoField;
            }
            set {
                this.convenienceAmtInfoField = value;
                this.RaisePropertyChanged("ConvenienceAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConvenienceAmtInfoSpecified {
            get {
                return this.convenienceAmtInfoFieldSpecified;
            }
            set {
                this.convenienceAmtInfoFieldSpecified = value;
                this.RaisePropertyChanged("ConvenienceAmtInfoSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal ShippingAmtInfo {
            get {
                return this.shippingAmtInfoField;
            }
            set {
                this.shippingAmtInfoField = value;
                this.RaisePropertyChanged("ShippingAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShippingAmtInfoSpecified {
            get {
                return this.shippingAmtInfoFieldSpecified;
            }
            set {
                this.shippingAmtInfoFieldSpecified = value;
                this.RaisePropertyChanged("ShippingAmtInfoSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string TxnDescriptor {
            get {
                return this.txnDescriptorField;
            }
            set {
                this.txnDescriptorField = value;
                this.RaisePropertyChanged("TxnDescriptor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public decimal SurchargeAmtInfo {
            get {
                return this.surchargeAmtInfoField;
            }
            set {
                this.surchargeAmtInfoField = value;
                this.RaisePropertyChanged("SurchargeAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SurchargeAmtInfoSpecified {
            get {
                return this.surchargeAmtInfoFieldSpecified;
            }
            set {
                this.surchargeAmtInfoFieldSpecified = value;
                this.RaisePropertyChanged("SurchargeAmtInfoSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public EMVDataType EMVData {
            get {
                return this.eMVDataField;
            }
            set {
                this.eMVDataField = value;
                this.RaisePropertyChanged("EMVData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public SecureECommerceType SecureECommerce {
            get {
                return this.secureECommerceField;
            }
            set {
                this.secureECommerceField = value;
                this.RaisePropertyChanged("SecureECommerce");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public TagDataType TagData {
            get {
                return this.tagDataField;
            }
            set {
                this.tagDataField = value;
                this.RaisePropertyChanged("TagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public CPCDataType CPCData {
            get {
                return this.cPCDataField;
            }
            set {
                this.cPCDataField = value;
                this.RaisePropertyChanged("CPCData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public CardOnFileDataType CardOnFileData {
            get {
                return this.cardOnFileDataField;
            }
            set {
                this.cardOnFileDataField = value;
                this.RaisePropertyChanged("CardOnFileData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public CurrConversionDataType CurrencyConversion {
            get {
                return this.currencyConversionField;
            }
            set {
                this.currencyConversionField = value;
                this.RaisePropertyChanged("CurrencyConversion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public booleanType BillPay {
            get {
                return this.billPayField;
            }
            set {
                this.billPayField = value;
                this.RaisePropertyChanged("BillPay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BillPaySpecified {
            get {
                return this.billPayFieldSpecified;
            }
            set {
                this.billPayFieldSpecified = value;
                this.RaisePropertyChanged("BillPaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public Secure3DType Secure3D {
            get {
                return this.secure3DField;
            }
            set {
                this.secure3DField = value;
                this.RaisePropertyChanged("Secure3D");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public WalletDataType WalletData {
            get {
                return this.walletDataField;
            }
            set {
                this.walletDataField = value;
                this.RaisePropertyChanged("WalletData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public SubMerchantDataType SubMerchantData {
            get {
                return this.subMerchantDataField;
            }
            set {
                this.subMerchantDataField = value;
                this.RaisePropertyChanged("SubMerchantData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public IPSelectedTermsReqType IPSelectedTerms {
            get {
                return this.iPSelectedTermsField;
            }
            set {
                this.iPSelectedTermsField = value;
                this.RaisePropertyChanged("IPSelectedTerms");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public accountReferenceReqType AccountReferenceReq {
            get {
                return this.accountReferenceReqField;
            }
            set {
                this.accountReferenceReqField = value;
                this.RaisePropertyChanged("AccountReferenceReq");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccountReferenceReqSpecified {
            get {
                return this.accountReferenceReqFieldSpecified;
            }
            set {
                this.accountReferenceReqFieldSpecified = value;
                this.RaisePropertyChanged("AccountReferenceReqSpecified");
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
