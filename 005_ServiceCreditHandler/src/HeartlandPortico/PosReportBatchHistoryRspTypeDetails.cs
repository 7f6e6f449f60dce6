namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public partial class PosReportBatchHistoryRspTypeDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int deviceIdField;
        
        private int batchIdField;
        
        private string batchStatusField;

        private int batchSeqNbrField;

        private System.DateTime openUtcDTField;

        private System.DateTime closeUtcDTField;

        private bool closeUtcDTFieldSpecified;

        private long openTxnIdField;

        private long closeTxnIdField;

        private bool closeTxnIdFieldSpecified;

        private int batchTxnCntField;

        private decimal batchTxnAmtField;

        private tzoneConversionType tzConversionField;

        private System.DateTime openDTField;

        private System.DateTime closeDTField;

        private bool closeDTFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
                this.RaisePropertyChanged("DeviceId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int BatchId {
            get {
                return this.batchIdField;
            }
            set {
                this.batchIdField = value;
                this.RaisePropertyChanged("BatchId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string BatchStatus {
            get {
                return this.batchStatusField;
            }
            set {
                this.batchStatusField = value;
                this.RaisePropertyChanged("BatchStatus");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int BatchSeqNbr {
            get {
                return this.batchSeqNbrField;
            }
            set {
                this.batchSeqNbrField = value;
                this.RaisePropertyChanged("BatchSeqNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime OpenUtcDT {
            get {
                return this.openUtcDTField;
            }
            set {
                this.openUtcDTField = value;
                this.RaisePropertyChanged("OpenUtcDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime CloseUtcDT {
            get {
                return this.closeUtcDTField;
            }
            set {
                this.closeUtcDTField = value;
                this.RaisePropertyChanged("CloseUtcDT");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseUtcDTSpecified {
            get {
                return this.closeUtcDTFieldSpecified;
            }
            set {
                this.closeUtcDTFieldSpecified = value;
                this.RaisePropertyChanged("CloseUtcDTSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public long OpenTxnId {
            get {
                return this.openTxnIdField;
            }
            set {
                this.openTxnIdField = value;
                this.RaisePropertyChanged("OpenTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public long CloseTxnId {
            get {
                return this.closeTxnIdField;
            }
            set {
                this.closeTxnIdField = value;
                this.RaisePropertyChanged("CloseTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseTxnIdSpecified {
            get {
                return this.closeTxnIdFieldSpecified;
            }
            set {
                this.closeTxnIdFieldSpecified = value;
                this.RaisePropertyChanged("CloseTxnIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int BatchTxnCnt {
            get {
                return this.batchTxnCntField;
            }
            set {
                this.batchTxnCntField = value;
                this.RaisePropertyChanged("BatchTxnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal BatchTxnAmt {
            get {
                return this.batchTxnAmtField;
            }
            set {
                this.batchTxnAmtField = value;
                this.RaisePropertyChanged("BatchTxnAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public tzoneConversionType TzConversion {
            get {
                return this.tzConversionField;
            }
            set {
                this.tzConversionField = value;
                this.RaisePropertyChanged("TzConversion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime OpenDT {
            get {
                return this.openDTField;
            }
            set {
                this.openDTField = value;
                this.RaisePropertyChanged("OpenDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public System.DateTime CloseDT {
            get {
                return this.closeDTField;
            }
            set {
                this.closeDTField = value;
                this.RaisePropertyChanged("CloseDT");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseDTSpecified {
            get {
                return this.closeDTFieldSpecified;
            }
            set {
                this.closeDTFieldSpecified = value;
                this.RaisePropertyChanged("CloseDTSpecified");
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
