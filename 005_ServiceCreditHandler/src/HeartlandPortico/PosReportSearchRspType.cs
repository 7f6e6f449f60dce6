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
    [XmlType(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosReportSearchRspType : INotifyPropertyChanged
    {

        private PosReportSearchRspTypeHeader headerField;

        private PosReportSearchRspTypeDetails[] detailsField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public PosReportSearchRspTypeHeader Header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                this.headerField = value;
                this.RaisePropertyChanged("Header");
            }
        }

        /// <remarks/>
        [XmlElement("Details", Order = 1)]
        public PosReportSearchRspTypeDetails[] Details
        {
            get
            {
                return this.detailsField;
            }
            set
            {
                this.detailsField = value;
                this.RaisePropertyChanged("Details");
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosReportSearchRspTypeHeader : INotifyPropertyChanged
    {

        private System.DateTime rptStartUtcDTField;

        private System.DateTime rptEndUtcDTField;

        private int siteIdField;

        private string merchNameField;

        private int deviceIdField;

        private bool deviceIdFieldSpecified;

        private int txnCntField;

        private decimal txnAmtField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public System.DateTime RptStartUtcDT
        {
            get
            {
                return this.rptStartUtcDTField;
            }
            set
            {
                this.rptStartUtcDTField = value;
                this.RaisePropertyChanged("RptStartUtcDT");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public System.DateTime RptEndUtcDT
        {
            get
            {
                return this.rptEndUtcDTField;
            }
            set
            {
                this.rptEndUtcDTField = value;
                this.RaisePropertyChanged("RptEndUtcDT");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public int SiteId
        {
            get
            {
                return this.siteIdField;
            }
            set
            {
                this.siteIdField = value;
                this.RaisePropertyChanged("SiteId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public string MerchName
        {
            get
            {
                return this.merchNameField;
            }
            set
            {
                this.merchNameField = value;
                this.RaisePropertyChanged("MerchName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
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
        [XmlIgnore()]
        public bool DeviceIdSpecified
        {
            get
            {
                return this.deviceIdFieldSpecified;
            }
            set
            {
                this.deviceIdFieldSpecified = value;
                this.RaisePropertyChanged("DeviceIdSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public int TxnCnt
        {
            get
            {
                return this.txnCntField;
            }
            set
            {
                this.txnCntField = value;
                this.RaisePropertyChanged("TxnCnt");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public decimal TxnAmt
        {
            get
            {
                return this.txnAmtField;
            }
            set
            {
                this.txnAmtField = value;
                this.RaisePropertyChanged("TxnAmt");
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosReportSearchRspTypeDetails : INotifyPropertyChanged
    {

        private long gatewayTxnIdField;

        private int deviceIdField;

        private string serviceNameField;

        private System.DateTime txnUtcDTField;

        private string txnStatusField;

        private string siteTraceField;

        private string debitCreditIndField;

        private string saleReturnIndField;

        private string cardTypeField;

        private string maskedCardNbrField;

        private decimal amtField;

        private decimal authAmtField;

        private decimal settlementAmtField;

        private decimal cashbackAmtInfoField;

        private decimal gratuityAmtInfoField;

        private string rspCodeField;

        private string rspTextField;

        private string authCodeField;

        private tzoneConversionType tzConversionField;

        private System.DateTime txnDTField;

        private string clerkIDField;

        private CredentialDataType credentialDataField;

        private string eMVChipConditionField;

        private string hasEMVTagField;

        /// <remarks/>
        [XmlElement(Order = 0)]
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
        [XmlElement(Order = 1)]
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
        [XmlElement(Order = 2)]
        public string ServiceName
        {
            get
            {
                return this.serviceNameField;
            }
            set
            {
                this.serviceNameField = value;
                this.RaisePropertyChanged("ServiceName");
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
        [XmlElement(Order = 5)]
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
        [XmlElement(Order = 6)]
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
        [XmlElement(Order = 7)]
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
        [XmlElement(Order = 11)]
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
        [XmlElement(Order = 12)]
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
        [XmlElement(Order = 13)]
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
        [XmlElement(Order = 14)]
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
        [XmlElement(Order = 15)]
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
        [XmlElement(Order = 16)]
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
        [XmlElement(Order = 17)]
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
        [XmlElement(Order = 18)]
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
        [XmlElement(Order = 19)]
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
        [XmlElement(Order = 20)]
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
        [XmlElement(Order = 21)]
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
        [XmlElement(Order = 22)]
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
        [XmlElement(Order = 23)]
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://Hps.Exchange.PosGateway")]
    public class RewardCashDataType : INotifyPropertyChanged
    {

        private string giftCode1Field;

        private int quantity1Field;

        private bool quantity1FieldSpecified;

        private string giftCode2Field;

        private int quantity2Field;

        private bool quantity2FieldSpecified;

        private string giftCode3Field;

        private int quantity3Field;

        private bool quantity3FieldSpecified;

        private decimal cashDiscountUsedField;

        private decimal rewardCashRedeemedField;

        private string fileReferenceNbrField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string GiftCode1
        {
            get
            {
                return this.giftCode1Field;
            }
            set
            {
                this.giftCode1Field = value;
                this.RaisePropertyChanged("GiftCode1");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public int Quantity1
        {
            get
            {
                return this.quantity1Field;
            }
            set
            {
                this.quantity1Field = value;
                this.RaisePropertyChanged("Quantity1");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Quantity1Specified
        {
            get
            {
                return this.quantity1FieldSpecified;
            }
            set
            {
                this.quantity1FieldSpecified = value;
                this.RaisePropertyChanged("Quantity1Specified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string GiftCode2
        {
            get
            {
                return this.giftCode2Field;
            }
            set
            {
                this.giftCode2Field = value;
                this.RaisePropertyChanged("GiftCode2");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public int Quantity2
        {
            get
            {
                return this.quantity2Field;
            }
            set
            {
                this.quantity2Field = value;
                this.RaisePropertyChanged("Quantity2");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Quantity2Specified
        {
            get
            {
                return this.quantity2FieldSpecified;
            }
            set
            {
                this.quantity2FieldSpecified = value;
                this.RaisePropertyChanged("Quantity2Specified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string GiftCode3
        {
            get
            {
                return this.giftCode3Field;
            }
            set
            {
                this.giftCode3Field = value;
                this.RaisePropertyChanged("GiftCode3");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public int Quantity3
        {
            get
            {
                return this.quantity3Field;
            }
            set
            {
                this.quantity3Field = value;
                this.RaisePropertyChanged("Quantity3");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Quantity3Specified
        {
            get
            {
                return this.quantity3FieldSpecified;
            }
            set
            {
                this.quantity3FieldSpecified = value;
                this.RaisePropertyChanged("Quantity3Specified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public decimal CashDiscountUsed
        {
            get
            {
                return this.cashDiscountUsedField;
            }
            set
            {
                this.cashDiscountUsedField = value;
                this.RaisePropertyChanged("CashDiscountUsed");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public decimal RewardCashRedeemed
        {
            get
            {
                return this.rewardCashRedeemedField;
            }
            set
            {
                this.rewardCashRedeemedField = value;
                this.RaisePropertyChanged("RewardCashRedeemed");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 8)]
        public string FileReferenceNbr
        {
            get
            {
                return this.fileReferenceNbrField;
            }
            set
            {
                this.fileReferenceNbrField = value;
                this.RaisePropertyChanged("FileReferenceNbr");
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PaymentFacilitatorDataType : INotifyPropertyChanged
    {

        private string paymentFacilitatorTxnIdField;

        private string paymentFacilitatorTxnNbrField;

        /// <remarks/>
        [XmlElement(Order = 0)]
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
        [XmlElement(Order = 1)]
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
