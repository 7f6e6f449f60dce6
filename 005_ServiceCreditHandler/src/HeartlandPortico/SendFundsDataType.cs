namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class SendFundsDataType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private FundsTransferType fundsTransferTypeField;

        private VisaTransferType visaTransferTypeField;

        private bool visaTransferTypeFieldSpecified;

        private FundingSourceType fundingSourceField;

        private bool fundingSourceFieldSpecified;

        private string paymentPurposeField;

        private SendfundrefNbrType refNbrField;

        private bool refNbrFieldSpecified;

        private MCTransferType mCTransferTypeField;

        private bool mCTransferTypeFieldSpecified;

        private ParticipantDataType participantDataField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public FundsTransferType FundsTransferType
        {
            get
            {
                return this.fundsTransferTypeField;
            }
            set
            {
                this.fundsTransferTypeField = value;
                this.RaisePropertyChanged("FundsTransferType");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public VisaTransferType VisaTransferType
        {
            get
            {
                return this.visaTransferTypeField;
            }
            set
            {
                this.visaTransferTypeField = value;
                this.RaisePropertyChanged("VisaTransferType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool VisaTransferTypeSpecified
        {
            get
            {
                return this.visaTransferTypeFieldSpecified;
            }
            set
            {
                this.visaTransferTypeFieldSpecified = value;
                this.RaisePropertyChanged("VisaTransferTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public FundingSourceType FundingSource
        {
            get
            {
                return this.fundingSourceField;
            }
            set
            {
                this.fundingSourceField = value;
                this.RaisePropertyChanged("FundingSource");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FundingSourceSpecified
        {
            get
            {
                return this.fundingSourceFieldSpecified;
            }
            set
            {
                this.fundingSourceFieldSpecified = value;
                this.RaisePropertyChanged("FundingSourceSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public string PaymentPurpose
        {
            get
            {
                return this.paymentPurposeField;
            }
            set
            {
                this.paymentPurposeField = value;
                this.RaisePropertyChanged("PaymentPurpose");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public SendfundrefNbrType RefNbr
        {
            get
            {
                return this.refNbrField;
            }
            set
            {
                this.refNbrField = value;
                this.RaisePropertyChanged("RefNbr");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RefNbrSpecified
        {
            get
            {
                return this.refNbrFieldSpecified;
            }
            set
            {
                this.refNbrFieldSpecified = value;
                this.RaisePropertyChanged("RefNbrSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public MCTransferType MCTransferType
        {
            get
            {
                return this.mCTransferTypeField;
            }
            set
            {
                this.mCTransferTypeField = value;
                this.RaisePropertyChanged("MCTransferType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MCTransferTypeSpecified
        {
            get
            {
                return this.mCTransferTypeFieldSpecified;
            }
            set
            {
                this.mCTransferTypeFieldSpecified = value;
                this.RaisePropertyChanged("MCTransferTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public ParticipantDataType ParticipantData
        {
            get
            {
                return this.participantDataField;
            }
            set
            {
                this.participantDataField = value;
                this.RaisePropertyChanged("ParticipantData");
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
