namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://Hps.Exchange.PosGateway")]
    public class SendFundCardDataTypeManualEntry : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string cardNbrField;

        private int expMonthField;

        private int expYearField;

        private booleanType cardPresentField;

        private bool cardPresentFieldSpecified;

        private booleanType readerPresentField;

        private bool readerPresentFieldSpecified;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string CardNbr
        {
            get
            {
                return this.cardNbrField;
            }
            set
            {
                this.cardNbrField = value;
                this.RaisePropertyChanged("CardNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public int ExpMonth
        {
            get
            {
                return this.expMonthField;
            }
            set
            {
                this.expMonthField = value;
                this.RaisePropertyChanged("ExpMonth");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public int ExpYear
        {
            get
            {
                return this.expYearField;
            }
            set
            {
                this.expYearField = value;
                this.RaisePropertyChanged("ExpYear");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public booleanType CardPresent
        {
            get
            {
                return this.cardPresentField;
            }
            set
            {
                this.cardPresentField = value;
                this.RaisePropertyChanged("CardPresent");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool CardPresentSpecified
        {
            get
            {
                return this.cardPresentFieldSpecified;
            }
            set
            {
                this.cardPresentFieldSpecified = value;
                this.RaisePropertyChanged("CardPresentSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public booleanType ReaderPresent
        {
            get
            {
                return this.readerPresentField;
            }
            set
            {
                this.readerPresentField = value;
                this.RaisePropertyChanged("ReaderPresent");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ReaderPresentSpecified
        {
            get
            {
                return this.readerPresentFieldSpecified;
            }
            set
            {
                this.readerPresentFieldSpecified = value;
                this.RaisePropertyChanged("ReaderPresentSpecified");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
