namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class ParticipantDataType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string senderAccountNbrField;

        private string senderRefNbrField;

        private string senderFirstNameField;

        private string senderMiddleNameField;

        private string senderLastNameField;

        private string senderAddrField;

        private string senderCityField;

        private string senderStateField;

        private string senderZipPostalField;

        private string senderPhoneField;

        private string senderCountryField;

        private string senderDOBField;

        private string senderNationalityField;

        private string senderBirthCountryField;

        private SendFundAccountType senderAccountTypeField;

        private bool senderAccountTypeFieldSpecified;

        private SendFundSenderIdType senderIdTypeField;

        private bool senderIdTypeFieldSpecified;

        private SendFundIdSubType senderIdSubTypeField;

        private bool senderIdSubTypeFieldSpecified;

        private string senderIdNbrField;

        private string senderIdCountryField;

        private string senderIdExpDateField;

        private string recipientFirstNameField;

        private string recipientMiddleNameField;

        private string recipientLastNameField;

        private string recipientAddrField;

        private string recipientCityField;

        private string recipientStateField;

        private string recipientZipPostalField;

        private string recipientCountryField;

        private string recpientPhoneField;

        private string recipientDOBField;

        private string recipientNationalityField;

        private string recipientBirthCountryField;

        private SendFundAccountType recipientAccountTypeField;

        private bool recipientAccountTypeFieldSpecified;

        private string recipientAccountNumberField;

        private SendFundSenderIdType recipientIdTypeField;

        private bool recipientIdTypeFieldSpecified;

        private SendFundIdSubType recipientIdSubTypeField;

        private bool recipientIdSubTypeFieldSpecified;

        private string recipientIdNbrField;

        private string recipientIdCountryField;

        private string recipientIdExpDateField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string SenderAccountNbr
        {
            get
            {
                return this.senderAccountNbrField;
            }
            set
            {
                this.senderAccountNbrField = value;
                this.RaisePropertyChanged("SenderAccountNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public string SenderRefNbr
        {
            get
            {
                return this.senderRefNbrField;
            }
            set
            {
                this.senderRefNbrField = value;
                this.RaisePropertyChanged("SenderRefNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string SenderFirstName
        {
            get
            {
                return this.senderFirstNameField;
            }
            set
            {
                this.senderFirstNameField = value;
                this.RaisePropertyChanged("SenderFirstName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public string SenderMiddleName
        {
            get
            {
                return this.senderMiddleNameField;
            }
            set
            {
                this.senderMiddleNameField = value;
                this.RaisePropertyChanged("SenderMiddleName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string SenderLastName
        {
            get
            {
                return this.senderLastNameField;
            }
            set
            {
                this.senderLastNameField = value;
                this.RaisePropertyChanged("SenderLastName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public string SenderAddr
        {
            get
            {
                return this.senderAddrField;
            }
            set
            {
                this.senderAddrField = value;
                this.RaisePropertyChanged("SenderAddr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public string SenderCity
        {
            get
            {
                return this.senderCityField;
            }
            set
            {
                this.senderCityField = value;
                this.RaisePropertyChanged("SenderCity");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public string SenderState
        {
            get
            {
                return this.senderStateField;
            }
            set
            {
                this.senderStateField = value;
                this.RaisePropertyChanged("SenderState");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 8)]
        public string SenderZipPostal
        {
            get
            {
                return this.senderZipPostalField;
            }
            set
            {
                this.senderZipPostalField = value;
                this.RaisePropertyChanged("SenderZipPostal");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 9)]
        public string SenderPhone
        {
            get
            {
                return this.senderPhoneField;
            }
            set
            {
                this.senderPhoneField = value;
                this.RaisePropertyChanged("SenderPhone");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 10)]
        public string SenderCountry
        {
            get
            {
                return this.senderCountryField;
            }
            set
            {
                this.senderCountryField = value;
                this.RaisePropertyChanged("SenderCountry");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 11)]
        public string SenderDOB
        {
            get
            {
                return this.senderDOBField;
            }
            set
            {
                this.senderDOBField = value;
                this.RaisePropertyChanged("SenderDOB");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 12)]
        public string SenderNationality
        {
            get
            {
                return this.senderNationalityField;
            }
            set
            {
                this.senderNationalityField = value;
                this.RaisePropertyChanged("SenderNationality");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 13)]
        public string SenderBirthCountry
        {
            get
            {
                return this.senderBirthCountryField;
            }
            set
            {
                this.senderBirthCountryField = value;
                this.RaisePropertyChanged("SenderBirthCountry");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 14)]
        public SendFundAccountType SenderAccountType
        {
            get
            {
                return this.senderAccountTypeField;
            }
            set
            {
                this.senderAccountTypeField = value;
                this.RaisePropertyChanged("SenderAccountType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool SenderAccountTypeSpecified
        {
            get
            {
                return this.senderAccountTypeFieldSpecified;
            }
            set
            {
                this.senderAccountTypeFieldSpecified = value;
                this.RaisePropertyChanged("SenderAccountTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 15)]
        public SendFundSenderIdType SenderIdType
        {
            get
            {
                return this.senderIdTypeField;
            }
            set
            {
                this.senderIdTypeField = value;
                this.RaisePropertyChanged("SenderIdType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool SenderIdTypeSpecified
        {
            get
            {
                return this.senderIdTypeFieldSpecified;
            }
            set
            {
                this.senderIdTypeFieldSpecified = value;
                this.RaisePropertyChanged("SenderIdTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 16)]
        public SendFundIdSubType SenderIdSubType
        {
            get
            {
                return this.senderIdSubTypeField;
            }
            set
            {
                this.senderIdSubTypeField = value;
                this.RaisePropertyChanged("SenderIdSubType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool SenderIdSubTypeSpecified
        {
            get
            {
                return this.senderIdSubTypeFieldSpecified;
            }
            set
            {
                this.senderIdSubTypeFieldSpecified = value;
                this.RaisePropertyChanged("SenderIdSubTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 17)]
        public string SenderIdNbr
        {
            get
            {
                return this.senderIdNbrField;
            }
            set
            {
                this.senderIdNbrField = value;
                this.RaisePropertyChanged("SenderIdNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 18)]
        public string SenderIdCountry
        {
            get
            {
                return this.senderIdCountryField;
            }
            set
            {
                this.senderIdCountryField = value;
                this.RaisePropertyChanged("SenderIdCountry");
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "integer", Order = 19)]
        public string SenderIdExpDate
        {
            get
            {
                return this.senderIdExpDateField;
            }
            set
            {
                this.senderIdExpDateField = value;
                this.RaisePropertyChanged("SenderIdExpDate");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 20)]
        public string RecipientFirstName
        {
            get
            {
                return this.recipientFirstNameField;
            }
            set
            {
                this.recipientFirstNameField = value;
                this.RaisePropertyChanged("RecipientFirstName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 21)]
        public string RecipientMiddleName
        {
            get
            {
                return this.recipientMiddleNameField;
            }
            set
            {
                this.recipientMiddleNameField = value;
                this.RaisePropertyChanged("RecipientMiddleName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 22)]
        public string RecipientLastName
        {
            get
            {
                return this.recipientLastNameField;
            }
            set
            {
                this.recipientLastNameField = value;
                this.RaisePropertyChanged("RecipientLastName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 23)]
        public string RecipientAddr
        {
            get
            {
                return this.recipientAddrField;
            }
            set
            {
                this.recipientAddrField = value;
                this.RaisePropertyChanged("RecipientAddr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 24)]
        public string RecipientCity
        {
            get
            {
                return this.recipientCityField;
            }
            set
            {
                this.recipientCityField = value;
                this.RaisePropertyChanged("RecipientCity");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 25)]
        public string RecipientState
        {
            get
            {
                return this.recipientStateField;
            }
            set
            {
                this.recipientStateField = value;
                this.RaisePropertyChanged("RecipientState");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 26)]
        public string RecipientZipPostal
        {
            get
            {
                return this.recipientZipPostalField;
            }
            set
            {
                this.recipientZipPostalField = value;
                this.RaisePropertyChanged("RecipientZipPostal");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 27)]
        public string RecipientCountry
        {
            get
            {
                return this.recipientCountryField;
            }
            set
            {
                this.recipientCountryField = value;
                this.RaisePropertyChanged("RecipientCountry");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 28)]
        public string RecpientPhone
        {
            get
            {
                return this.recpientPhoneField;
            }
            set
            {
                this.recpientPhoneField = value;
                this.RaisePropertyChanged("RecpientPhone");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 29)]
        public string RecipientDOB
        {
            get
            {
                return this.recipientDOBField;
            }
            set
            {
                this.recipientDOBField = value;
                this.RaisePropertyChanged("RecipientDOB");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 30)]
        public string RecipientNationality
        {
            get
            {
                return this.recipientNationalityField;
            }
            set
            {
                this.recipientNationalityField = value;
                this.RaisePropertyChanged("RecipientNationality");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 31)]
        public string RecipientBirthCountry
        {
            get
            {
                return this.recipientBirthCountryField;
            }
            set
            {
                this.recipientBirthCountryField = value;
                this.RaisePropertyChanged("RecipientBirthCountry");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 32)]
        public SendFundAccountType RecipientAccountType
        {
            get
            {
                return this.recipientAccountTypeField;
            }
            set
            {
                this.recipientAccountTypeField = value;
                this.RaisePropertyChanged("RecipientAccountType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RecipientAccountTypeSpecified
        {
            get
            {
                return this.recipientAccountTypeFieldSpecified;
            }
            set
            {
                this.recipientAccountTypeFieldSpecified = value;
                this.RaisePropertyChanged("RecipientAccountTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 33)]
        public string RecipientAccountNumber
        {
            get
            {
                return this.recipientAccountNumberField;
            }
            set
            {
                this.recipientAccountNumberField = value;
                this.RaisePropertyChanged("RecipientAccountNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 34)]
        public SendFundSenderIdType RecipientIdType
        {
            get
            {
                return this.recipientIdTypeField;
            }
            set
            {
                this.recipientIdTypeField = value;
                this.RaisePropertyChanged("RecipientIdType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RecipientIdTypeSpecified
        {
            get
            {
                return this.recipientIdTypeFieldSpecified;
            }
            set
            {
                this.recipientIdTypeFieldSpecified = value;
                this.RaisePropertyChanged("RecipientIdTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 35)]
        public SendFundIdSubType RecipientIdSubType
        {
            get
            {
                return this.recipientIdSubTypeField;
            }
            set
            {
                this.recipientIdSubTypeField = value;
                this.RaisePropertyChanged("RecipientIdSubType");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RecipientIdSubTypeSpecified
        {
            get
            {
                return this.recipientIdSubTypeFieldSpecified;
            }
            set
            {
                this.recipientIdSubTypeFieldSpecified = value;
                this.RaisePropertyChanged("RecipientIdSubTypeSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 36)]
        public string RecipientIdNbr
        {
            get
            {
                return this.recipientIdNbrField;
            }
            set
            {
                this.recipientIdNbrField = value;
                this.RaisePropertyChanged("RecipientIdNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 37)]
        public string RecipientIdCountry
        {
            get
            {
                return this.recipientIdCountryField;
            }
            set
            {
                this.recipientIdCountryField = value;
                this.RaisePropertyChanged("RecipientIdCountry");
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "integer", Order = 38)]
        public string RecipientIdExpDate
        {
            get
            {
                return this.recipientIdExpDateField;
            }
            set
            {
                this.recipientIdExpDateField = value;
                this.RaisePropertyChanged("RecipientIdExpDate");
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
