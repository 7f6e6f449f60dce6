namespace Service.CreditHandler.HeartlandPortico
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosCheckQueryRspType : object, System.ComponentModel.INotifyPropertyChanged
    {
        private int rspCodeField;

        private string rspMessageField;

        private CheckTransactionStatus transactionStatusField;

        private bool transactionStatusFieldSpecified;

        private CheckRspInfoType[] checkRspInfoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public int RspCode
        {
            get
            {
                return this.rspCodeField;
            }
            set
            {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string RspMessage
        {
            get
            {
                return this.rspMessageField;
            }
            set
            {
                this.rspMessageField = value;
                this.RaisePropertyChanged("RspMessage");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public CheckTransactionStatus TransactionStatus
        {
            get
            {
                return this.transactionStatusField;
            }
            set
            {
                this.transactionStatusField = value;
                this.RaisePropertyChanged("TransactionStatus");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransactionStatusSpecified
        {
            get
            {
                return this.transactionStatusFieldSpecified;
            }
            set
            {
                this.transactionStatusFieldSpecified = value;
                this.RaisePropertyChanged("TransactionStatusSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CheckRspInfo", Order = 3)]
        public CheckRspInfoType[] CheckRspInfo
        {
            get
            {
                return this.checkRspInfoField;
            }
            set
            {
                this.checkRspInfoField = value;
                this.RaisePropertyChanged("CheckRspInfo");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
