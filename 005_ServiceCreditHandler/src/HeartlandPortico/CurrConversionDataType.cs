namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class CurrConversionDataType : object, System.ComponentModel.INotifyPropertyChanged
    {
        private booleanType currConvOptOutFlagField;

        private string rateLookupTxnIdField;

        private string cardHolderCurrCodeField;

        private decimal cardHolderAmtField;

        private bool cardHolderAmtFieldSpecified;

        private decimal exchangeRateAppliedField;

        private bool exchangeRateAppliedFieldSpecified;

        private decimal markupFeeField;

        private bool markupFeeFieldSpecified;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public booleanType CurrConvOptOutFlag
        {
            get
            {
                return this.currConvOptOutFlagField;
            }
            set
            {
                this.currConvOptOutFlagField = value;
                this.RaisePropertyChanged("CurrConvOptOutFlag");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public string RateLookupTxnId
        {
            get
            {
                return this.rateLookupTxnIdField;
            }
            set
            {
                this.rateLookupTxnIdField = value;
                this.RaisePropertyChanged("RateLookupTxnId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string CardHolderCurrCode
        {
            get
            {
                return this.cardHolderCurrCodeField;
            }
            set
            {
                this.cardHolderCurrCodeField = value;
                this.RaisePropertyChanged("CardHolderCurrCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public decimal CardHolderAmt
        {
            get
            {
                return this.cardHolderAmtField;
            }
            set
            {
                this.cardHolderAmtField = value;
                this.RaisePropertyChanged("CardHolderAmt");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool CardHolderAmtSpecified
        {
            get
            {
                return this.cardHolderAmtFieldSpecified;
            }
            set
            {
                this.cardHolderAmtFieldSpecified = value;
                this.RaisePropertyChanged("CardHolderAmtSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public decimal ExchangeRateApplied
        {
            get
            {
                return this.exchangeRateAppliedField;
            }
            set
            {
                this.exchangeRateAppliedField = value;
                this.RaisePropertyChanged("ExchangeRateApplied");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ExchangeRateAppliedSpecified
        {
            get
            {
                return this.exchangeRateAppliedFieldSpecified;
            }
            set
            {
                this.exchangeRateAppliedFieldSpecified = value;
                this.RaisePropertyChanged("ExchangeRateAppliedSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public decimal MarkupFee
        {
            get
            {
                return this.markupFeeField;
            }
            set
            {
                this.markupFeeField = value;
                this.RaisePropertyChanged("MarkupFee");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MarkupFeeSpecified
        {
            get
            {
                return this.markupFeeFieldSpecified;
            }
            set
            {
                this.markupFeeFieldSpecified = value;
                this.RaisePropertyChanged("MarkupFeeSpecified");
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
