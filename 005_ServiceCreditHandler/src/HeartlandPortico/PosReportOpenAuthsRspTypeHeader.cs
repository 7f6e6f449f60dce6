namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public partial class PosReportOpenAuthsRspTypeHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int siteIdField;
        
        private string merchNameField;
        
        private int deviceIdField;

        private bool deviceIdFieldSpecified;

        private int txnCntField;

        private decimal txnAmtField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int SiteId {
            get {
                return this.siteIdField;
            }
            set {
                this.siteIdField = value;
                this.RaisePropertyChanged("SiteId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MerchName {
            get {
                return this.merchNameField;
            }
            set {
                this.merchNameField = value;
                this.RaisePropertyChanged("MerchName");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int TxnCnt {
            get {
                return this.txnCntField;
            }
            set {
                this.txnCntField = value;
                this.RaisePropertyChanged("TxnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal TxnAmt {
            get {
                return this.txnAmtField;
            }
            set {
                this.txnAmtField = value;
                this.RaisePropertyChanged("TxnAmt");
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
