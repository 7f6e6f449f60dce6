namespace Service.CreditHandler.HeartlandPortico {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class DebitAuthReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CardDataTypeTrackData trackDataField;
        
        private decimal amtField;
        
        private string pinBlockField;
        
        private string tokenValueField;
        
        private CardHolderDataType cardHolderDataField;
        
        private booleanType allowDupField;
        
        private bool allowDupFieldSpecified;
        
        private booleanType allowPartialAuthField;
        
        private bool allowPartialAuthFieldSpecified;
        
        private EncryptionDataType encryptionDataField;
        
        private AdditionalTxnFieldsType additionalTxnFieldsField;
        
        private emvChipConditionType eMVChipConditionField;
        
        private bool eMVChipConditionFieldSpecified;
        
        private TagDataType tagDataField;
        
        private accountTypeType accountTypeField;
        
        private bool accountTypeFieldSpecified;
        
        private string messageAuthenticationCodeField;
        
        private string posSequenceNbrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CardDataTypeTrackData TrackData {
            get {
                return this.trackDataField;
            }
            set {
                this.trackDataField = value;
                this.RaisePropertyChanged("TrackData");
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PinBlock {
            get {
                return this.pinBlockField;
            }
            set {
                this.pinBlockField = value;
                this.RaisePropertyChanged("PinBlock");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TokenValue {
            get {
                return this.tokenValueField;
            }
            set {
                this.tokenValueField = value;
                this.RaisePropertyChanged("TokenValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CardHolderDataType CardHolderData {
            get {
                return this.cardHolderDataField;
            }
            set {
                this.cardHolderDataField = value;
                this.RaisePropertyChanged("CardHolderData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public EncryptionDataType EncryptionData {
            get {
                return this.encryptionDataField;
            }
            set {
                this.encryptionDataField = value;
                this.RaisePropertyChanged("EncryptionData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public AdditionalTxnFieldsType AdditionalTxnFields {
            get {
                return this.additionalTxnFieldsField;
            }
            set {
                this.additionalTxnFieldsField = value;
                this.RaisePropertyChanged("AdditionalTxnFields");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public emvChipConditionType EMVChipCondition {
            get {
                return this.eMVChipConditionField;
            }
            set {
                this.eMVChipConditionField = value;
                this.RaisePropertyChanged("EMVChipCondition");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EMVChipConditionSpecified {
            get {
                return this.eMVChipConditionFieldSpecified;
            }
            set {
                this.eMVChipConditionFieldSpecified = value;
                this.RaisePropertyChanged("EMVChipConditionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public TagDataType TagData {
            get {
                return this.tagDataField;
            }
            set {
                this.tagDataField = value;
                this.RaisePropertyChanged("TagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public accountTypeType AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
                this.RaisePropertyChanged("AccountType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccountTypeSpecified {
            get {
                return this.accountTypeFieldSpecified;
            }
            set {
                this.accountTypeFieldSpecified = value;
                this.RaisePropertyChanged("AccountTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string MessageAuthenticationCode {
            get {
                return this.messageAuthenticationCodeField;
            }
            set {
                this.messageAuthenticationCodeField = value;
                this.RaisePropertyChanged("MessageAuthenticationCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string PosSequenceNbr {
            get {
                return this.posSequenceNbrField;
            }
            set {
                this.posSequenceNbrField = value;
                this.RaisePropertyChanged("PosSequenceNbr");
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
