namespace Service.CreditHandler.HeartlandPortico {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class DebitAddValueReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string trackDataField;
        
        private decimal amtField;
        
        private string pinBlockField;
        
        private CardHolderDataType cardHolderDataField;
        
        private booleanType allowDupField;
        
        private bool allowDupFieldSpecified;
        
        private EncryptionDataType encryptionDataField;
        
        private AdditionalTxnFieldsType additionalTxnFieldsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string TrackData {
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
        public CardHolderDataType CardHolderData {
            get {
                return this.cardHolderDataField;
            }
            set {
                this.cardHolderDataField = value;
                this.RaisePropertyChanged("CardHolderData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EncryptionDataType EncryptionData {
            get {
                return this.encryptionDataField;
            }
            set {
                this.encryptionDataField = value;
                this.RaisePropertyChanged("EncryptionData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AdditionalTxnFieldsType AdditionalTxnFields {
            get {
                return this.additionalTxnFieldsField;
            }
            set {
                this.additionalTxnFieldsField = value;
                this.RaisePropertyChanged("AdditionalTxnFields");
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
