namespace Service.CreditHandler.HeartlandPortico {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class DebitReversalReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long gatewayTxnIdField;
        
        private bool gatewayTxnIdFieldSpecified;
        
        private CardDataTypeTrackData trackDataField;
        
        private decimal amtField;
        
        private decimal authAmtField;

        private bool authAmtFieldSpecified;

        private EncryptionDataType encryptionDataField;
        
        private AdditionalTxnFieldsType additionalTxnFieldsField;
        
        private string clientTxnIdField;
        
        private emvChipConditionType eMVChipConditionField;
        
        private bool eMVChipConditionFieldSpecified;
        
        private TagDataType tagDataField;
        
        private string pinBlockField;
        
        private string messageAuthenticationCodeField;
        
        private string posSequenceNbrField;
        
        private reversalReasonCodeType reversalReasonCodeField;
        
        private bool reversalReasonCodeFieldSpecified;
        
        private string x_global_transaction_idField;

        public DebitReversalReqBlock1Type() {
            this.amtField = 0.0M;
        }
        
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
        public CardDataTypeTrackData TrackData {
            get {
                return this.trackDataField;
            }
            set {
                this.trackDataField = value;
                this.RaisePropertyChanged("TrackData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
                this.RaisePropertyChanged("Amt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal AuthAmt {
            get {
                return this.authAmtField;
            }
            set {
                this.authAmtField = value;
                this.RaisePropertyChanged("AuthAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AuthAmtSpecified {
            get {
                return this.authAmtFieldSpecified;
            }
            set {
                this.authAmtFieldSpecified = value;
                this.RaisePropertyChanged("AuthAmtSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EncryptionDataType EncryptionData {
            get {
                return this.encryptionDataField;
            }
            set {
                this.encryptionDataField = value;
                this.RaisePropertyChanged("EncryptionData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AdditionalTxnFieldsType AdditionalTxnFields {
            get {
                return this.additionalTxnFieldsField;
            }
            set {
                this.additionalTxnFieldsField = value;
                this.RaisePropertyChanged("AdditionalTxnFields");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ClientTxnId {
            get {
                return this.clientTxnIdField;
            }
            set {
                this.clientTxnIdField = value;
                this.RaisePropertyChanged("ClientTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public TagDataType TagData {
            get {
                return this.tagDataField;
            }
            set {
                this.tagDataField = value;
                this.RaisePropertyChanged("TagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string PinBlock {
            get {
                return this.pinBlockField;
            }
            set {
                this.pinBlockField = value;
                this.RaisePropertyChanged("PinBlock");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string MessageAuthenticationCode {
            get {
                return this.messageAuthenticationCodeField;
            }
            set {
                this.messageAuthenticationCodeField = value;
                this.RaisePropertyChanged("MessageAuthenticationCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string PosSequenceNbr {
            get {
                return this.posSequenceNbrField;
            }
            set {
                this.posSequenceNbrField = value;
                this.RaisePropertyChanged("PosSequenceNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public reversalReasonCodeType ReversalReasonCode {
            get {
                return this.reversalReasonCodeField;
            }
            set {
                this.reversalReasonCodeField = value;
                this.RaisePropertyChanged("ReversalReasonCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReversalReasonCodeSpecified {
            get {
                return this.reversalReasonCodeFieldSpecified;
            }
            set {
                this.reversalReasonCodeFieldSpecified = value;
                this.RaisePropertyChanged("ReversalReasonCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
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
