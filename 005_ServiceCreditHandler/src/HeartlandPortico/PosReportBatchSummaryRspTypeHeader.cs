namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public partial class PosReportBatchSummaryRspTypeHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int siteIdField;
        
        private string merchNameField;
        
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

        private int creditCntField;

        private decimal creditAmtField;

        private int debitCntField;

        private decimal debitAmtField;

        private int saleCntField;

        private decimal saleAmtField;

        private int returnCntField;

        private decimal returnAmtField;

        private int totalCntField;

        private decimal totalAmtField;

        private decimal totalGratuityAmtInfoField;

        private int totalHCPCntField;

        private int hostBatchNbrField;

        private bool hostBatchNbrFieldSpecified;

        private int hostTotalCntField;

        private bool hostTotalCntFieldSpecified;

        private decimal hostTotalAmtField;

        private bool hostTotalAmtFieldSpecified;

        private int hostCreditSaleCntField;

        private bool hostCreditSaleCntFieldSpecified;

        private decimal hostCreditSaleAmtField;

        private bool hostCreditSaleAmtFieldSpecified;

        private int hostCreditReturnCntField;

        private bool hostCreditReturnCntFieldSpecified;

        private decimal hostCreditReturnAmtField;

        private bool hostCreditReturnAmtFieldSpecified;

        private int hostDebitSaleCntField;

        private bool hostDebitSaleCntFieldSpecified;

        private decimal hostDebitSaleAmtField;

        private bool hostDebitSaleAmtFieldSpecified;

        private int hostDebitReturnCntField;

        private bool hostDebitReturnCntFieldSpecified;

        private decimal hostDebitReturnAmtField;

        private bool hostDebitReturnAmtFieldSpecified;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int BatchId {
            get {
                return this.batchIdField;
            }
            set {
                this.batchIdField = value;
                this.RaisePropertyChanged("BatchId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string BatchStatus {
            get {
                return this.batchStatusField;
            }
            set {
                this.batchStatusField = value;
                this.RaisePropertyChanged("BatchStatus");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int BatchSeqNbr {
            get {
                return this.batchSeqNbrField;
            }
            set {
                this.batchSeqNbrField = value;
                this.RaisePropertyChanged("BatchSeqNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime OpenUtcDT {
            get {
                return this.openUtcDTField;
            }
            set {
                this.openUtcDTField = value;
                this.RaisePropertyChanged("OpenUtcDT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public long OpenTxnId {
            get {
                return this.openTxnIdField;
            }
            set {
                this.openTxnIdField = value;
                this.RaisePropertyChanged("OpenTxnId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int CreditCnt {
            get {
                return this.creditCntField;
            }
            set {
                this.creditCntField = value;
                this.RaisePropertyChanged("CreditCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal CreditAmt {
            get {
                return this.creditAmtField;
            }
            set {
                this.creditAmtField = value;
                this.RaisePropertyChanged("CreditAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int DebitCnt {
            get {
                return this.debitCntField;
            }
            set {
                this.debitCntField = value;
                this.RaisePropertyChanged("DebitCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal DebitAmt {
            get {
                return this.debitAmtField;
            }
            set {
                this.debitAmtField = value;
                this.RaisePropertyChanged("DebitAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public int SaleCnt {
            get {
                return this.saleCntField;
            }
            set {
                this.saleCntField = value;
                this.RaisePropertyChanged("SaleCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal SaleAmt {
            get {
                return this.saleAmtField;
            }
            set {
                this.saleAmtField = value;
                this.RaisePropertyChanged("SaleAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int ReturnCnt {
            get {
                return this.returnCntField;
            }
            set {
                this.returnCntField = value;
                this.RaisePropertyChanged("ReturnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal ReturnAmt {
            get {
                return this.returnAmtField;
            }
            set {
                this.returnAmtField = value;
                this.RaisePropertyChanged("ReturnAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int TotalCnt {
            get {
                return this.totalCntField;
            }
            set {
                this.totalCntField = value;
                this.RaisePropertyChanged("TotalCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal TotalAmt {
            get {
                return this.totalAmtField;
            }
            set {
                this.totalAmtField = value;
                this.RaisePropertyChanged("TotalAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal TotalGratuityAmtInfo {
            get {
                return this.totalGratuityAmtInfoField;
            }
            set {
                this.totalGratuityAmtInfoField = value;
                this.RaisePropertyChanged("TotalGratuityAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int TotalHCPCnt {
            get {
                return this.totalHCPCntField;
            }
            set {
                this.totalHCPCntField = value;
                this.RaisePropertyChanged("TotalHCPCnt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public int HostBatchNbr {
            get {
                return this.hostBatchNbrField;
            }
            set {
                this.hostBatchNbrField = value;
                this.RaisePropertyChanged("HostBatchNbr");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostBatchNbrSpecified {
            get {
                return this.hostBatchNbrFieldSpecified;
            }
            set {
                this.hostBatchNbrFieldSpecified = value;
                this.RaisePropertyChanged("HostBatchNbrSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int HostTotalCnt {
            get {
                return this.hostTotalCntField;
            }
            set {
                this.hostTotalCntField = value;
                this.RaisePropertyChanged("HostTotalCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostTotalCntSpecified {
            get {
                return this.hostTotalCntFieldSpecified;
            }
            set {
                this.hostTotalCntFieldSpecified = value;
                this.RaisePropertyChanged("HostTotalCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public decimal HostTotalAmt {
            get {
                return this.hostTotalAmtField;
            }
            set {
                this.hostTotalAmtField = value;
                this.RaisePropertyChanged("HostTotalAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostTotalAmtSpecified {
            get {
                return this.hostTotalAmtFieldSpecified;
            }
            set {
                this.hostTotalAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostTotalAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public int HostCreditSaleCnt {
            get {
                return this.hostCreditSaleCntField;
            }
            set {
                this.hostCreditSaleCntField = value;
                this.RaisePropertyChanged("HostCreditSaleCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostCreditSaleCntSpecified {
            get {
                return this.hostCreditSaleCntFieldSpecified;
            }
            set {
                this.hostCreditSaleCntFieldSpecified = value;
                this.RaisePropertyChanged("HostCreditSaleCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public decimal HostCreditSaleAmt {
            get {
                return this.hostCreditSaleAmtField;
            }
            set {
                this.hostCreditSaleAmtField = value;
                this.RaisePropertyChanged("HostCreditSaleAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostCreditSaleAmtSpecified {
            get {
                return this.hostCreditSaleAmtFieldSpecified;
            }
            set {
                this.hostCreditSaleAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostCreditSaleAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public int HostCreditReturnCnt {
            get {
                return this.hostCreditReturnCntField;
            }
            set {
                this.hostCreditReturnCntField = value;
                this.RaisePropertyChanged("HostCreditReturnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostCreditReturnCntSpecified {
            get {
                return this.hostCreditReturnCntFieldSpecified;
            }
            set {
                this.hostCreditReturnCntFieldSpecified = value;
                this.RaisePropertyChanged("HostCreditReturnCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public decimal HostCreditReturnAmt {
            get {
                return this.hostCreditReturnAmtField;
            }
            set {
                this.hostCreditReturnAmtField = value;
                this.RaisePropertyChanged("HostCreditReturnAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostCreditReturnAmtSpecified {
            get {
                return this.hostCreditReturnAmtFieldSpecified;
            }
            set {
                this.hostCreditReturnAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostCreditReturnAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public int HostDebitSaleCnt {
            get {
                return this.hostDebitSaleCntField;
            }
            set {
                this.hostDebitSaleCntField = value;
                this.RaisePropertyChanged("HostDebitSaleCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostDebitSaleCntSpecified {
            get {
                return this.hostDebitSaleCntFieldSpecified;
            }
            set {
                this.hostDebitSaleCntFieldSpecified = value;
                this.RaisePropertyChanged("HostDebitSaleCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public decimal HostDebitSaleAmt {
            get {
                return this.hostDebitSaleAmtField;
            }
            set {
                this.hostDebitSaleAmtField = value;
                this.RaisePropertyChanged("HostDebitSaleAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostDebitSaleAmtSpecified {
            get {
                return this.hostDebitSaleAmtFieldSpecified;
            }
            set {
                this.hostDebitSaleAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostDebitSaleAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public int HostDebitReturnCnt {
            get {
                return this.hostDebitReturnCntField;
            }
            set {
                this.hostDebitReturnCntField = value;
                this.RaisePropertyChanged("HostDebitReturnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostDebitReturnCntSpecified {
            get {
                return this.hostDebitReturnCntFieldSpecified;
            }
            set {
                this.hostDebitReturnCntFieldSpecified = value;
                this.RaisePropertyChanged("HostDebitReturnCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public decimal HostDebitReturnAmt {
            get {
                return this.hostDebitReturnAmtField;
            }
            set {
                this.hostDebitReturnAmtField = value;
                this.RaisePropertyChanged("HostDebitReturnAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostDebitReturnAmtSpecified {
            get {
                return this.hostDebitReturnAmtFieldSpecified;
            }
            set {
                this.hostDebitReturnAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostDebitReturnAmtSpecified");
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
