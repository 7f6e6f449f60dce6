using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Service.CreditHandler.HeartlandPortico
{
    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosReportOpenAuthsRspTypeDetails : INotifyPropertyChanged
    {

        private int deviceIdField;

        private long gatewayTxnIdField;

        private string txnStatusField;

        private System.DateTime txnUtcDTField;

        private string siteTraceField;

        private string debitCreditIndField;

        private string saleReturnIndField;

        private string cardSwipedField;

        private string cardTypeField;

        private string maskedCardNbrField;

        private string cardHolderLastNameField;

        private string cardHolderFirstNameField;

        private string cardHolderAddrField;

        private string cardHolderCityField;

        private string cardHolderStateField;

        private string cardHolderZipField;

        private string cardHolderPhoneField;

        private string cardHolderEmailField;

        private decimal amtField;

        private decimal authAmtField;

        private decimal settlementAmtField;

        private decimal gratuityAmtInfoField;

        private decimal cashbackAmtInfoField;

        private string rspCodeField;

        private string rspTextField;

        private string authCodeField;

        private string aVSRsltCodeField;

        private string cVVRsltCodeField;

        private string directMktInvoiceNbrField;

        private int directMktShipMonthField;

        private int directMktShipDayField;

        private string cPCCardHolderPONbrField;

        private string cPCTaxTypeField;

        private decimal cPCTaxAmtField;

        private tzoneConversionType tzConversionField;

        private System.DateTime txnDTField;

        private string clerkIDField;

        private CredentialDataType credentialDataField;

        private string eMVChipConditionField;

        private string hasEMVTagField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public int DeviceId
        {
            get
            {
                return this.deviceIdField;
            }
            set
            {
                this.deviceIdField = value;
                this.RaisePropertyChanged("DeviceId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public long GatewayTxnId
        {
            get
            {
                return this.gatewayTxnIdField;
            }
            set
            {
                this.gatewayTxnIdField = value;
                this.RaisePropertyChanged("GatewayTxnId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string TxnStatus
        {
            get
            {
                return this.txnStatusField;
            }
            set
            {
                this.txnStatusField = value;
                this.RaisePropertyChanged("TxnStatus");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public System.DateTime TxnUtcDT
        {
            get
            {
                return this.txnUtcDTField;
            }
            set
            {
                this.txnUtcDTField = value;
                this.RaisePropertyChanged("TxnUtcDT");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string SiteTrace
        {
            get
            {
                return this.siteTraceField;
            }
            set
            {
                this.siteTraceField = value;
                this.RaisePropertyChanged("SiteTrace");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public string DebitCreditInd
        {
            get
            {
                return this.debitCreditIndField;
            }
            set
            {
                this.debitCreditIndField = value;
                this.RaisePropertyChanged("DebitCreditInd");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public string SaleReturnInd
        {
            get
            {
                return this.saleReturnIndField;
            }
            set
            {
                this.saleReturnIndField = value;
                this.RaisePropertyChanged("SaleReturnInd");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public string CardSwiped
        {
            get
            {
                return this.cardSwipedField;
            }
            set
            {
                this.cardSwipedField = value;
                this.RaisePropertyChanged("CardSwiped");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 8)]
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
        [XmlElement(Order = 9)]
        public string MaskedCardNbr
        {
            get
            {
                return this.maskedCardNbrField;
            }
            set
            {
                this.maskedCardNbrField = value;
                this.RaisePropertyChanged("MaskedCardNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 10)]
        public string CardHolderLastName
        {
            get
            {
                return this.cardHolderLastNameField;
            }
            set
            {
                this.cardHolderLastNameField = value;
                this.RaisePropertyChanged("CardHolderLastName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 11)]
        public string CardHolderFirstName
        {
            get
            {
                return this.cardHolderFirstNameField;
            }
            set
            {
                this.cardHolderFirstNameField = value;
                this.RaisePropertyChanged("CardHolderFirstName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 12)]
        public string CardHolderAddr
        {
            get
            {
                return this.cardHolderAddrField;
            }
            set
            {
                this.cardHolderAddrField = value;
                this.RaisePropertyChanged("CardHolderAddr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 13)]
        public string CardHolderCity
        {
            get
            {
                return this.cardHolderCityField;
            }
            set
            {
                this.cardHolderCityField = value;
                this.RaisePropertyChanged("CardHolderCity");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 14)]
        public string CardHolderState
        {
            get
            {
                return this.cardHolderStateField;
            }
            set
            {
                this.cardHolderStateField = value;
                this.RaisePropertyChanged("CardHolderState");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 15)]
        public string CardHolderZip
        {
            get
            {
                return this.cardHolderZipField;
            }
            set
            {
                this.cardHolderZipField = value;
                this.RaisePropertyChanged("CardHolderZip");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 16)]
        public string CardHolderPhone
        {
            get
            {
                return this.cardHolderPhoneField;
            }
            set
            {
                this.cardHolderPhoneField = value;
                this.RaisePropertyChanged("CardHolderPhone");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 17)]
        public string CardHolderEmail
        {
            get
            {
                return this.cardHolderEmailField;
            }
            set
            {
                this.cardHolderEmailField = value;
                this.RaisePropertyChanged("CardHolderEmail");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 18)]
        public decimal Amt
        {
            get
            {
                return this.amtField;
            }
            set
            {
                this.amtField = value;
                this.RaisePropertyChanged("Amt");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 19)]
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
        [XmlElement(Order = 20)]
        public decimal SettlementAmt
        {
            get
            {
                return this.settlementAmtField;
            }
            set
            {
                this.settlementAmtField = value;
                this.RaisePropertyChanged("SettlementAmt");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 21)]
        public decimal GratuityAmtInfo
        {
            get
            {
                return this.gratuityAmtInfoField;
            }
            set
            {
                this.gratuityAmtInfoField = value;
                this.RaisePropertyChanged("GratuityAmtInfo");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 22)]
        public decimal CashbackAmtInfo
        {
            get
            {
                return this.cashbackAmtInfoField;
            }
            set
            {
                this.cashbackAmtInfoField = value;
                this.RaisePropertyChanged("CashbackAmtInfo");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 23)]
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
        [XmlElement(Order = 24)]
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
        [XmlElement(Order = 25)]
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
        [XmlElement(Order = 26)]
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
        [XmlElement(Order = 27)]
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
        [XmlElement(Order = 28)]
        public string DirectMktInvoiceNbr
        {
            get
            {
                return this.directMktInvoiceNbrField;
            }
            set
            {
                this.directMktInvoiceNbrField = value;
                this.RaisePropertyChanged("DirectMktInvoiceNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 29)]
        public int DirectMktShipMonth
        {
            get
            {
                return this.directMktShipMonthField;
            }
            set
            {
                this.directMktShipMonthField = value;
                this.RaisePropertyChanged("DirectMktShipMonth");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 30)]
        public int DirectMktShipDay
        {
            get
            {
                return this.directMktShipDayField;
            }
            set
            {
                this.directMktShipDayField = value;
                this.RaisePropertyChanged("DirectMktShipDay");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 31)]
        public string CPCCardHolderPONbr
        {
            get
            {
                return this.cPCCardHolderPONbrField;
            }
            set
            {
                this.cPCCardHolderPONbrField = value;
                this.RaisePropertyChanged("CPCCardHolderPONbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 32)]
        public string CPCTaxType
        {
            get
            {
                return this.cPCTaxTypeField;
            }
            set
            {
                this.cPCTaxTypeField = value;
                this.RaisePropertyChanged("CPCTaxType");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 33)]
        public decimal CPCTaxAmt
        {
            get
            {
                return this.cPCTaxAmtField;
            }
            set
            {
                this.cPCTaxAmtField = value;
                this.RaisePropertyChanged("CPCTaxAmt");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 34)]
        public tzoneConversionType TzConversion
        {
            get
            {
                return this.tzConversionField;
            }
            set
            {
                this.tzConversionField = value;
                this.RaisePropertyChanged("TzConversion");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 35)]
        public System.DateTime TxnDT
        {
            get
            {
                return this.txnDTField;
            }
            set
            {
                this.txnDTField = value;
                this.RaisePropertyChanged("TxnDT");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 36)]
        public string ClerkID
        {
            get
            {
                return this.clerkIDField;
            }
            set
            {
                this.clerkIDField = value;
                this.RaisePropertyChanged("ClerkID");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 37)]
        public CredentialDataType CredentialData
        {
            get
            {
                return this.credentialDataField;
            }
            set
            {
                this.credentialDataField = value;
                this.RaisePropertyChanged("CredentialData");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 38)]
        public string EMVChipCondition
        {
            get
            {
                return this.eMVChipConditionField;
            }
            set
            {
                this.eMVChipConditionField = value;
                this.RaisePropertyChanged("EMVChipCondition");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 39)]
        public string HasEMVTag
        {
            get
            {
                return this.hasEMVTagField;
            }
            set
            {
                this.hasEMVTagField = value;
                this.RaisePropertyChanged("HasEMVTag");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
