namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosTokenUpdaterHistoryReqType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private System.DateTime reportStartDateField;

        private System.DateTime reportEndDateField;

        private bool reportEndDateFieldSpecified;

        private int limitField;

        private bool limitFieldSpecified;

        private int offsetField;

        private bool offsetFieldSpecified;

        private string tokenValueField;

        private TokenUpdaterHistoryActionResultType actionField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public System.DateTime ReportStartDate
        {
            get
            {
                return this.reportStartDateField;
            }
            set
            {
                this.reportStartDateField = value;
                this.RaisePropertyChanged("ReportStartDate");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public System.DateTime ReportEndDate
        {
            get
            {
                return this.reportEndDateField;
            }
            set
            {
                this.reportEndDateField = value;
                this.RaisePropertyChanged("ReportEndDate");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ReportEndDateSpecified
        {
            get
            {
                return this.reportEndDateFieldSpecified;
            }
            set
            {
                this.reportEndDateFieldSpecified = value;
                this.RaisePropertyChanged("ReportEndDateSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public int Limit
        {
            get
            {
                return this.limitField;
            }
            set
            {
                this.limitField = value;
                this.RaisePropertyChanged("Limit");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool LimitSpecified
        {
            get
            {
                return this.limitFieldSpecified;
            }
            set
            {
                this.limitFieldSpecified = value;
                this.RaisePropertyChanged("LimitSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public int Offset
        {
            get
            {
                return this.offsetField;
            }
            set
            {
                this.offsetField = value;
                this.RaisePropertyChanged("Offset");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool OffsetSpecified
        {
            get
            {
                return this.offsetFieldSpecified;
            }
            set
            {
                this.offsetFieldSpecified = value;
                this.RaisePropertyChanged("OffsetSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string TokenValue
        {
            get
            {
                return this.tokenValueField;
            }
            set
            {
                this.tokenValueField = value;
                this.RaisePropertyChanged("TokenValue");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public TokenUpdaterHistoryActionResultType Action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
                this.RaisePropertyChanged("Action");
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
