namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class DebitMacRspType : object, System.ComponentModel.INotifyPropertyChanged
    {
        private string transactionCodeField;

        private string transmissionNumberField;

        private string bankResponseCodeField;

        private string macKeyField;

        private string pinKeyField;

        private string fieldKeyField;

        private string traceNumberField;

        private string messageAuthenticationCodeField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string TransactionCode
        {
            get
            {
                return this.transactionCodeField;
            }
            set
            {
                this.transactionCodeField = value;
                this.RaisePropertyChanged("TransactionCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public string TransmissionNumber
        {
            get
            {
                return this.transmissionNumberField;
            }
            set
            {
                this.transmissionNumberField = value;
                this.RaisePropertyChanged("TransmissionNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string BankResponseCode
        {
            get
            {
                return this.bankResponseCodeField;
            }
            set
            {
                this.bankResponseCodeField = value;
                this.RaisePropertyChanged("BankResponseCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public string MacKey
        {
            get
            {
                return this.macKeyField;
            }
            set
            {
                this.macKeyField = value;
                this.RaisePropertyChanged("MacKey");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string PinKey
        {
            get
            {
                return this.pinKeyField;
            }
            set
            {
                this.pinKeyField = value;
                this.RaisePropertyChanged("PinKey");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public string FieldKey
        {
            get
            {
                return this.fieldKeyField;
            }
            set
            {
                this.fieldKeyField = value;
                this.RaisePropertyChanged("FieldKey");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public string TraceNumber
        {
            get
            {
                return this.traceNumberField;
            }
            set
            {
                this.traceNumberField = value;
                this.RaisePropertyChanged("TraceNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public string MessageAuthenticationCode
        {
            get
            {
                return this.messageAuthenticationCodeField;
            }
            set
            {
                this.messageAuthenticationCodeField = value;
                this.RaisePropertyChanged("MessageAuthenticationCode");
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
