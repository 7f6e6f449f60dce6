namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public partial class PosReportBatchSummaryRspTypeDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cardTypeField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
                this.RaisePropertyChanged("CardType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int CreditCnt {
            get {
                return this.creditCntField;
            }
            set {
                this.creditCntField = value;
                this.RaisePropertyChanged("CreditCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal CreditAmt {
            get {
                return this.creditAmtField;
            }
            set {
                this.creditAmtField = value;
                this.RaisePropertyChanged("CreditAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int DebitCnt {
            get {
                return this.debitCntField;
            }
            set {
                this.debitCntField = value;
                this.RaisePropertyChanged("DebitCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal DebitAmt {
            get {
                return this.debitAmtField;
            }
            set {
                this.debitAmtField = value;
                this.RaisePropertyChanged("DebitAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int SaleCnt {
            get {
                return this.saleCntField;
            }
            set {
                this.saleCntField = value;
                this.RaisePropertyChanged("SaleCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal SaleAmt {
            get {
                return this.saleAmtField;
            }
            set {
                this.saleAmtField = value;
                this.RaisePropertyChanged("SaleAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int ReturnCnt {
            get {
                return this.returnCntField;
            }
            set {
                this.returnCntField = value;
                this.RaisePropertyChanged("ReturnCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal ReturnAmt {
            get {
                return this.returnAmtField;
            }
            set {
                this.returnAmtField = value;
                this.RaisePropertyChanged("ReturnAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int TotalCnt {
            get {
                return this.totalCntField;
            }
            set {
                this.totalCntField = value;
                this.RaisePropertyChanged("TotalCnt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal TotalAmt {
            get {
                return this.totalAmtField;
            }
            set {
                this.totalAmtField = value;
                this.RaisePropertyChanged("TotalAmt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal TotalGratuityAmtInfo {
            get {
                return this.totalGratuityAmtInfoField;
            }
            set {
                this.totalGratuityAmtInfoField = value;
                this.RaisePropertyChanged("TotalGratuityAmtInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int TotalHCPCnt {
            get {
                return this.totalHCPCntField;
            }
            set {
                this.totalHCPCntField = value;
                this.RaisePropertyChanged("TotalHCPCnt");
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
