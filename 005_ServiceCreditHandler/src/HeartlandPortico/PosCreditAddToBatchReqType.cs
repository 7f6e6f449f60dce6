namespace Service.CreditHandler.HeartlandPortico
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosCreditAddToBatchReqType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long gatewayTxnIdField;
        
        private decimal amtField;
        
        private bool amtFieldSpecified;
        
        private decimal gratuityAmtInfoField;
        
        private bool gratuityAmtInfoFieldSpecified;
        
        private LodgingDataEditType lodgingDataEditField;
        
        private DirectMktDataType directMktDataField;
        
        private decimal surchargeAmtInfoField;
        
        private bool surchargeAmtInfoFieldSpecified;
        
        private string eMVTagDataField;
        
        private TagDataType tagDataField;
        
        private string x_global_transaction_idField;
        
        private booleanType retryIndField;
        
        private bool retryIndFieldSpecified;
        
        private booleanType noShowField;
        
        private CurrConversionDataType currencyConversionField;

        public PosCreditAddToBatchReqType() {
            this.gatewayTxnIdField = System.Convert.ToInt64("-1", System.Globalization.CultureInfo.InvariantCulture);
            this.noShowField = booleanType.N;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "-1")]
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
        public decimal Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
                this.RaisePropertyChanged("Amt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmtSpecified {
            get {
                return this.amtFieldSpecified;
            }
            set {
                this.amtFieldSpecified = value;
                this.RaisePropertyChanged("AmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public LodgingDataEditType LodgingDataEdit {
            get {
                return this.lodgingDataEditField;
            }
            set {
                this.lodgingDataEditField = value;
                this.RaisePropertyChanged("LodgingDataEdit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DirectMktDataType DirectMktData {
            get {
                return this.directMktDataField;
            }
            set {
                this.directMktDataField = value;
                this.RaisePropertyChanged("DirectMktData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string EMVTagData {
            get {
                return this.eMVTagDataField;
            }
            set {
                this.eMVTagDataField = value;
                this.RaisePropertyChanged("EMVTagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public TagDataType TagData {
            get {
                return this.tagDataField;
            }
            set {
                this.tagDataField = value;
                this.RaisePropertyChanged("TagData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string x_global_transaction_id {
            get {
                return this.x_global_transaction_idField;
            }
            set {
                this.x_global_transaction_idField = value;
                this.RaisePropertyChanged("x_global_transaction_id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public booleanType RetryInd {
            get {
                return this.retryIndField;
            }
            set {
                this.retryIndField = value;
                this.RaisePropertyChanged("RetryInd");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        [System.ComponentModel.DefaultValueAttribute(booleanType.N)]
        public booleanType NoShow {
            get {
                return this.noShowField;
            }
            set {
                this.noShowField = value;
                this.RaisePropertyChanged("NoShow");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public CurrConversionDataType CurrencyConversion {
            get {
                return this.currencyConversionField;
            }
            set {
                this.currencyConversionField = value;
                this.RaisePropertyChanged("CurrencyConversion");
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
