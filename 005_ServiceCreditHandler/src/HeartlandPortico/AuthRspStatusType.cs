namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class AuthRspStatusType : object, System.ComponentModel.INotifyPropertyChanged
    {
        private string rspCodeField;

        private string rspTextField;

        private string authCodeField;

        private string aVSRsltCodeField;

        private string cVVRsltCodeField;

        private string cPCIndField;

        private string refNbrField;

        private decimal availableBalanceField;

        private bool availableBalanceFieldSpecified;

        private decimal authAmtField;

        private bool authAmtFieldSpecified;

        private resultCodeActionType aVSResultCodeActionField;

        private bool aVSResultCodeActionFieldSpecified;

        private resultCodeActionType cVVResultCodeActionField;

        private bool cVVResultCodeActionFieldSpecified;

        private string cardTypeField;

        private string aVSRsltTextField;

        private string cVVRsltTextField;

        private string txnDescriptorField;

        private string recurringDataCodeField;

        private string eMVIssuerRespField;

        private string cAVVResultCodeField;

        private string tokenPANLast4Field;

        private DebitMacRspType debitMacField;

        private System.DateTime hostRspDTField;

        private bool hostRspDTFieldSpecified;

        private string cardBrandTxnIdField;

        private IPSelectedTermsRspType ipSelectedTermsRspField;

        private IPTermsRspDataType ipTermsField;

        private string paymentFacilitatorTxnIdField;

        private string paymentFacilitatorTxnNbrField;

        private CurrConversionDataType currencyConversionField;

        private string accountReferenceField;

        private string bnplIdField;

        private string redirectUrlField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string RspCode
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
        [XmlElement(Order = 1)]
        public string RspText
        {
            get
            {
                return this.rspTextField;
            }
            set
            {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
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
        [XmlElement(Order = 3)]
        public string AVSRsltCode
        {
            get
            {
                return this.aVSRsltCodeField;
            }
            set
            {
                this.aVSRsltCodeField = value;
                this.RaisePropertyChanged("AVSRsltCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string CVVRsltCode
        {
            get
            {
                return this.cVVRsltCodeField;
            }
            set
            {
                this.cVVRsltCodeField = value;
                this.RaisePropertyChanged("CVVRsltCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public string CPCInd
        {
            get
            {
                return this.cPCIndField;
            }
            set
            {
                this.cPCIndField = value;
                this.RaisePropertyChanged("CPCInd");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public string RefNbr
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
        [XmlElement(Order = 7)]
        public decimal AvailableBalance
        {
            get
            {
                return this.availableBalanceField;
            }
            set
            {
                this.availableBalanceField = value;
                this.RaisePropertyChanged("AvailableBalance");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool AvailableBalanceSpecified
        {
            get
            {
                return this.availableBalanceFieldSpecified;
            }
            set
            {
                this.availableBalanceFieldSpecified = value;
                this.RaisePropertyChanged("AvailableBalanceSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 8)]
        public decimal AuthAmt
        {
            get
            {
                return this.authAmtField;
            }
            set
            {
                this.authAmtField = value;
                this.RaisePropertyChanged("AuthAmt");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool AuthAmtSpecified
        {
            get
            {
                return this.authAmtFieldSpecified;
            }
            set
            {
                this.authAmtFieldSpecified = value;
                this.RaisePropertyChanged("AuthAmtSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 9)]
        public resultCodeActionType AVSResultCodeAction
        {
            get
            {
                return this.aVSResultCodeActionField;
            }
            set
            {
                this.aVSResultCodeActionField = value;
                this.RaisePropertyChanged("AVSResultCodeAction");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool AVSResultCodeActionSpecified
        {
            get
            {
                return this.aVSResultCodeActionFieldSpecified;
            }
            set
            {
                this.aVSResultCodeActionFieldSpecified = value;
                this.RaisePropertyChanged("AVSResultCodeActionSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 10)]
        public resultCodeActionType CVVResultCodeAction
        {
            get
            {
                return this.cVVResultCodeActionField;
            }
            set
            {
                this.cVVResultCodeActionField = value;
                this.RaisePropertyChanged("CVVResultCodeAction");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool CVVResultCodeActionSpecified
        {
            get
            {
                return this.cVVResultCodeActionFieldSpecified;
            }
            set
            {
                this.cVVResultCodeActionFieldSpecified = value;
                this.RaisePropertyChanged("CVVResultCodeActionSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 11)]
        public string CardType
        {
            get
            {
                return this.cardTypeField;
            }
            set
            {
                this.cardTypeField = value;
                this.RaisePropertyChanged("CardType");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 12)]
        public string AVSRsltText
        {
            get
            {
                return this.aVSRsltTextField;
            }
            set
            {
                this.aVSRsltTextField = value;
                this.RaisePropertyChanged("AVSRsltText");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 13)]
        public string CVVRsltText
        {
            get
            {
                return this.cVVRsltTextField;
            }
            set
            {
                this.cVVRsltTextField = value;
                this.RaisePropertyChanged("CVVRsltText");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 14)]
        public string TxnDescriptor
        {
            get
            {
                return this.txnDescriptorField;
            }
            set
            {
                this.txnDescriptorField = value;
                this.RaisePropertyChanged("TxnDescriptor");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 15)]
        public string RecurringDataCode
        {
            get
            {
                return this.recurringDataCodeField;
            }
            set
            {
                this.recurringDataCodeField = value;
                this.RaisePropertyChanged("RecurringDataCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 16)]
        public string EMVIssuerResp
        {
            get
            {
                return this.eMVIssuerRespField;
            }
            set
            {
                this.eMVIssuerRespField = value;
                this.RaisePropertyChanged("EMVIssuerResp");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 17)]
        public string CAVVResultCode
        {
            get
            {
                return this.cAVVResultCodeField;
            }
            set
            {
                this.cAVVResultCodeField = value;
                this.RaisePropertyChanged("CAVVResultCode");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 18)]
        public string TokenPANLast4
        {
            get
            {
                return this.tokenPANLast4Field;
            }
            set
            {
                this.tokenPANLast4Field = value;
                this.RaisePropertyChanged("TokenPANLast4");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 19)]
        public DebitMacRspType DebitMac
        {
            get
            {
                return this.debitMacField;
            }
            set
            {
                this.debitMacField = value;
                this.RaisePropertyChanged("DebitMac");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 20)]
        public System.DateTime HostRspDT
        {
            get
            {
                return this.hostRspDTField;
            }
            set
            {
                this.hostRspDTField = value;
                this.RaisePropertyChanged("HostRspDT");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool HostRspDTSpecified
        {
            get
            {
                return this.hostRspDTFieldSpecified;
            }
            set
            {
                this.hostRspDTFieldSpecified = value;
                this.RaisePropertyChanged("HostRspDTSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 21)]
        public string CardBrandTxnId
        {
            get
            {
                return this.cardBrandTxnIdField;
            }
            set
            {
                this.cardBrandTxnIdField = value;
                this.RaisePropertyChanged("CardBrandTxnId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 22)]
        public IPSelectedTermsRspType IpSelectedTermsRsp
        {
            get
            {
                return this.ipSelectedTermsRspField;
            }
            set
            {
                this.ipSelectedTermsRspField = value;
                this.RaisePropertyChanged("IpSelectedTermsRsp");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 23)]
        public IPTermsRspDataType IpTerms
        {
            get
            {
                return this.ipTermsField;
            }
            set
            {
                this.ipTermsField = value;
                this.RaisePropertyChanged("IpTerms");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 24)]
        public string PaymentFacilitatorTxnId
        {
            get
            {
                return this.paymentFacilitatorTxnIdField;
            }
            set
            {
                this.paymentFacilitatorTxnIdField = value;
                this.RaisePropertyChanged("PaymentFacilitatorTxnId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 25)]
        public string PaymentFacilitatorTxnNbr
        {
            get
            {
                return this.paymentFacilitatorTxnNbrField;
            }
            set
            {
                this.paymentFacilitatorTxnNbrField = value;
                this.RaisePropertyChanged("PaymentFacilitatorTxnNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 26)]
        public CurrConversionDataType CurrencyConversion
        {
            get
            {
                return this.currencyConversionField;
            }
            set
            {
                this.currencyConversionField = value;
                this.RaisePropertyChanged("CurrencyConversion");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 27)]
        public string AccountReference
        {
            get
            {
                return this.accountReferenceField;
            }
            set
            {
                this.accountReferenceField = value;
                this.RaisePropertyChanged("AccountReference");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 28)]
        public string BnplId
        {
            get
            {
                return this.bnplIdField;
            }
            set
            {
                this.bnplIdField = value;
                this.RaisePropertyChanged("BnplId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 29)]
        public string RedirectUrl
        {
            get
            {
                return this.redirectUrlField;
            }
            set
            {
                this.redirectUrlField = value;
                this.RaisePropertyChanged("RedirectUrl");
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
