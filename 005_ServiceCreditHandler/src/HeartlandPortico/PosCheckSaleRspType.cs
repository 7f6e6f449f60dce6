namespace Service.CreditHandler.HeartlandPortico
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosCheckSaleRspType : object, System.ComponentModel.INotifyPropertyChanged
    {
        private int rspCodeField;

        private string rspMessageField;

        private string authCodeField;

        private AdditionalTxnFieldsType additionalTxnFieldsField;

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
        public string AuthCode
        {
            get
            {
                return this.authCodeField;
            }
            set
            {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public AdditionalTxnFieldsType AdditionalTxnFields
        {
            get
            {
                return this.additionalTxnFieldsField;
            }
            set
            {
                this.additionalTxnFieldsField = value;
                this.RaisePropertyChanged("AdditionalTxnFields");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CheckRspInfo", Order = 4)]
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
