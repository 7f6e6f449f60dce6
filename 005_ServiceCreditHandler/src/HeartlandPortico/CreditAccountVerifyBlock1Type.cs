namespace Service.CreditHandler.HeartlandPortico
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CreditAccountVerifyBlock1Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CardDataType cardDataField;
        
        private CardHolderDataType cardHolderDataField;
        
        private string paymentMethodKeyField;
        
        private PaymentMethodKeyData paymentMethodKeyDataField;
        
        private EMVDataType eMVDataField;
        
        private booleanType cPCReqField;
        
        private bool cPCReqFieldSpecified;
        
        private TagDataType tagDataField;
        
        private CardOnFileDataType cardOnFileDataField;
        
        private accountReferenceReqType accountReferenceReqField;
        
        private bool accountReferenceReqFieldSpecified;
        
        private SubMerchantDataType subMerchantDataField;
        
        private string txnDescriptorField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CardDataType CardData {
            get {
                return this.cardDataField;
            }
            set {
                this.cardDataField = value;
                this.RaisePropertyChanged("CardData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CardHolderDataType CardHolderData {
            get {
                return this.cardHolderDataField;
            }
            set {
                this.cardHolderDataField = value;
                this.RaisePropertyChanged("CardHolderData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PaymentMethodKey {
            get {
                return this.paymentMethodKeyField;
            }
            set {
                this.paymentMethodKeyField = value;
                this.RaisePropertyChanged("PaymentMethodKey");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PaymentMethodKeyData PaymentMethodKeyData {
            get {
                return this.paymentMethodKeyDataField;
            }
            set {
                this.paymentMethodKeyDataField = value;
                this.RaisePropertyChanged("PaymentMethodKeyData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EMVDataType EMVData {
            get {
                return this.eMVDataField;
            }
            set {
                this.eMVDataField = value;
                this.RaisePropertyChanged("EMVData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public TagDataType TagData {
            get {
                return this.tagDataField;
            }
            set {
                this.tagDataField = value;
                this.RaisePropertyChanged("TagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public CardOnFileDataType CardOnFileData {
            get {
                return this.cardOnFileDataField;
            }
            set {
                this.cardOnFileDataField = value;
                this.RaisePropertyChanged("CardOnFileData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public SubMerchantDataType SubMerchantData {
            get {
                return this.subMerchantDataField;
            }
            set {
                this.subMerchantDataField = value;
                this.RaisePropertyChanged("SubMerchantData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string TxnDescriptor {
            get {
                return this.txnDescriptorField;
            }
            set {
                this.txnDescriptorField = value;
                this.RaisePropertyChanged("TxnDescriptor");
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
