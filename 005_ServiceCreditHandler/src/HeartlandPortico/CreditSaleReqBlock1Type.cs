using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Service.CreditHandler.HeartlandPortico
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://Hps.Exchange.PosGateway")]
    public class CreditSaleReqBlock1Type : INotifyPropertyChanged
    {
        private long gatewayTxnIdField;

        private bool gatewayTxnIdFieldSpecified;

        private string x_global_transaction_idField;

        private CardDataType cardDataField;

        private string paymentMethodKeyField;

        private PaymentMethodKeyData paymentMethodKeyDataField;

        private decimal amtField;

        private amountIndicatorType amountIndicatorField;

        private bool amountIndicatorFieldSpecified;

        private decimal gratuityAmtInfoField;

        private bool gratuityAmtInfoFieldSpecified;

        private string pinBlockField;

        private booleanType cPCReqField;

        private bool cPCReqFieldSpecified;

        private CardHolderDataType cardHolderDataField;

        private DirectMktDataType directMktDataField;

        private booleanType allowDupField;

        private bool allowDupFieldSpecified;

        private LodgingDataType lodgingDataField;

        private AutoSubstantiationType autoSubstantiationField;

        private booleanType allowPartialAuthField;

        private bool allowPartialAuthFieldSpecified;

        private eCommerceType ecommerceField;

        private bool ecommerceFieldSpecified;

        private AdditionalTxnFieldsType additionalTxnFieldsField;

        private origTxnRefDataType origTxnRefDataField;

        private decimal convenienceAmtInfoField;

        private bool convenienceAmtInfoFieldSpecified;

        private decimal shippingAmtInfoField;

        private bool shippingAmtInfoFieldSpecified;

        private string txnDescriptorField;

        private decimal surchargeAmtInfoField;

        private bool surchargeAmtInfoFieldSpecified;

        private EMVDataType eMVDataField;

        private SecureECommerceType secureECommerceField;

        private TagDataType tagDataField;

        private CPCDataType cPCDataField;

        private CardOnFileDataType cardOnFileDataField;

        private decimal cashbackAmtInfoField;

        private bool cashbackAmtInfoFieldSpecified;

        private IPSelectedTermsReqType iPSelectedTermsField;

        private CurrConversionDataType currencyConversionField;

        private booleanType billPayField;

        private bool billPayFieldSpecified;

        private Secure3DType secure3DField;

        private WalletDataType walletDataField;

        private SubMerchantDataType subMerchantDataField;

        private accountReferenceReqType accountReferenceReqField;

        private bool accountReferenceReqFieldSpecified;

        [XmlElement(Order = 0)]
        public long GatewayTxnId
        {
            get
            {
                return gatewayTxnIdField;
            }
            set
            {
                gatewayTxnIdField = value;
                RaisePropertyChanged("GatewayTxnId");
            }
        }

        [XmlIgnore]
        public bool GatewayTxnIdSpecified
        {
            get
            {
                return gatewayTxnIdFieldSpecified;
            }
            set
            {
                gatewayTxnIdFieldSpecified = value;
                RaisePropertyChanged("GatewayTxnIdSpecified");
            }
        }

        [XmlElement(Order = 1)]
        public string x_global_transaction_id
        {
            get
            {
                return x_global_transaction_idField;
            }
            set
            {
                x_global_transaction_idField = value;
                RaisePropertyChanged("x_global_transaction_id");
            }
        }

        [XmlElement(Order = 2)]
        public CardDataType CardData
        {
            get
            {
                return cardDataField;
            }
            set
            {
                cardDataField = value;
                RaisePropertyChanged("CardData");
            }
        }

        [XmlElement(Order = 3)]
        public string PaymentMethodKey
        {
            get
            {
                return paymentMethodKeyField;
            }
            set
            {
                paymentMethodKeyField = value;
                RaisePropertyChanged("PaymentMethodKey");
            }
        }

        [XmlElement(Order = 4)]
        public PaymentMethodKeyData PaymentMethodKeyData
        {
            get
            {
                return paymentMethodKeyDataField;
            }
            set
            {
                paymentMethodKeyDataField = value;
                RaisePropertyChanged("PaymentMethodKeyData");
            }
        }

        [XmlElement(Order = 5)]
        public decimal Amt
        {
            get
            {
                return amtField;
            }
            set
            {
                amtField = value;
                RaisePropertyChanged("Amt");
            }
        }

        [XmlElement(Order = 6)]
        public amountIndicatorType AmountIndicator
        {
            get
            {
                return amountIndicatorField;
            }
            set
            {
                amountIndicatorField = value;
                RaisePropertyChanged("AmountIndicator");
            }
        }

        [XmlIgnore]
        public bool AmountIndicatorSpecified
        {
            get
            {
                return amountIndicatorFieldSpecified;
            }
            set
            {
                amountIndicatorFieldSpecified = value;
                RaisePropertyChanged("AmountIndicatorSpecified");
            }
        }

        [XmlElement(Order = 7)]
        public decimal GratuityAmtInfo
        {
            get
            {
                return gratuityAmtInfoField;
            }
            set
            {
                gratuityAmtInfoField = value;
                RaisePropertyChanged("GratuityAmtInfo");
            }
        }

        [XmlIgnore]
        public bool GratuityAmtInfoSpecified
        {
            get
            {
                return gratuityAmtInfoFieldSpecified;
            }
            set
            {
                gratuityAmtInfoFieldSpecified = value;
                RaisePropertyChanged("GratuityAmtInfoSpecified");
            }
        }

        [XmlElement(Order = 8)]
        public string PinBlock
        {
            get
            {
                return pinBlockField;
            }
            set
            {
                pinBlockField = value;
                RaisePropertyChanged("PinBlock");
            }
        }

        [XmlElement(Order = 9)]
        public booleanType CPCReq
        {
            get
            {
                return cPCReqField;
            }
            set
            {
                cPCReqField = value;
                RaisePropertyChanged("CPCReq");
            }
        }

        [XmlIgnore]
        public bool CPCReqSpecified
        {
            get
            {
                return cPCReqFieldSpecified;
            }
            set
            {
                cPCReqFieldSpecified = value;
                RaisePropertyChanged("CPCReqSpecified");
            }
        }

        [XmlElement(Order = 10)]
        public CardHolderDataType CardHolderData
        {
            get
            {
                return cardHolderDataField;
            }
            set
            {
                cardHolderDataField = value;
                RaisePropertyChanged("CardHolderData");
            }
        }

        [XmlElement(Order = 11)]
        public DirectMktDataType DirectMktData
        {
            get
            {
                return directMktDataField;
            }
            set
            {
                directMktDataField = value;
                RaisePropertyChanged("DirectMktData");
            }
        }

        [XmlElement(Order = 12)]
        public booleanType AllowDup
        {
            get
            {
                return allowDupField;
            }
            set
            {
                allowDupField = value;
                RaisePropertyChanged("AllowDup");
            }
        }

        [XmlIgnore]
        public bool AllowDupSpecified
        {
            get
            {
                return allowDupFieldSpecified;
            }
            set
            {
                allowDupFieldSpecified = value;
                RaisePropertyChanged("AllowDupSpecified");
            }
        }

        [XmlElement(Order = 13)]
        public LodgingDataType LodgingData
        {
            get
            {
                return lodgingDataField;
            }
            set
            {
                lodgingDataField = value;
                RaisePropertyChanged("LodgingData");
            }
        }

        [XmlElement(Order = 14)]
        public AutoSubstantiationType AutoSubstantiation
        {
            get
            {
                return autoSubstantiationField;
            }
            set
            {
                autoSubstantiationField = value;
                RaisePropertyChanged("AutoSubstantiation");
            }
        }

        [XmlElement(Order = 15)]
        public booleanType AllowPartialAuth
        {
            get
            {
                return allowPartialAuthField;
            }
            set
            {
                allowPartialAuthField = value;
                RaisePropertyChanged("AllowPartialAuth");
            }
        }

        [XmlIgnore]
        public bool AllowPartialAuthSpecified
        {
            get
            {
                return allowPartialAuthFieldSpecified;
            }
            set
            {
                allowPartialAuthFieldSpecified = value;
                RaisePropertyChanged("AllowPartialAuthSpecified");
            }
        }

        [XmlElement(Order = 16)]
        public eCommerceType Ecommerce
        {
            get
            {
                return ecommerceField;
            }
            set
            {
                ecommerceField = value;
                RaisePropertyChanged("Ecommerce");
            }
        }

        [XmlIgnore]
        public bool EcommerceSpecified
        {
            get
            {
                return ecommerceFieldSpecified;
            }
            set
            {
                ecommerceFieldSpecified = value;
                RaisePropertyChanged("EcommerceSpecified");
            }
        }

        [XmlElement(Order = 17)]
        public AdditionalTxnFieldsType AdditionalTxnFields
        {
            get
            {
                return additionalTxnFieldsField;
            }
            set
            {
                additionalTxnFieldsField = value;
                RaisePropertyChanged("AdditionalTxnFields");
            }
        }

        [XmlElement(Order = 18)]
        public origTxnRefDataType OrigTxnRefData
        {
            get
            {
                return origTxnRefDataField;
            }
            set
            {
                origTxnRefDataField = value;
                RaisePropertyChanged("OrigTxnRefData");
            }
        }

        [XmlElement(Order = 19)]
        public decimal ConvenienceAmtInfo
        {
            get
            {
                return convenienceAmtInfoField;
            }
            set
            {
                convenienceAmtInfoField = value;
                RaisePropertyChanged("ConvenienceAmtInfo");
            }
        }

        [XmlIgnore]
        public bool ConvenienceAmtInfoSpecified
        {
            get
            {
                return convenienceAmtInfoFieldSpecified;
            }
            set
            {
                convenienceAmtInfoFieldSpecified = value;
                RaisePropertyChanged("ConvenienceAmtInfoSpecified");
            }
        }

        [XmlElement(Order = 20)]
        public decimal ShippingAmtInfo
        {
            get
            {
                return shippingAmtInfoField;
            }
            set
            {
                shippingAmtInfoField = value;
                RaisePropertyChanged("ShippingAmtInfo");
            }
        }

        [XmlIgnore]
        public bool ShippingAmtInfoSpecified
        {
            get
            {
                return shippingAmtInfoFieldSpecified;
            }
            set
            {
                shippingAmtInfoFieldSpecified = value;
                RaisePropertyChanged("ShippingAmtInfoSpecified");
            }
        }

        [XmlElement(Order = 21)]
        public string TxnDescriptor
        {
            get
            {
                return txnDescriptorField;
            }
            set
            {
                txnDescriptorField = value;
                RaisePropertyChanged("TxnDescriptor");
            }
        }

        [XmlElement(Order = 22)]
        public decimal SurchargeAmtInfo
        {
            get
            {
                return surchargeAmtInfoField;
            }
            set
            {
                surchargeAmtInfoField = value;
                RaisePropertyChanged("SurchargeAmtInfo");
            }
        }

        [XmlIgnore]
        public bool SurchargeAmtInfoSpecified
        {
            get
            {
                return surchargeAmtInfoFieldSpecified;
            }
            set
            {
                surchargeAmtInfoFieldSpecified = value;
                RaisePropertyChanged("SurchargeAmtInfoSpecified");
            }
        }

        [XmlElement(Order = 23)]
        public EMVDataType EMVData
        {
            get
            {
                return eMVDataField;
            }
            set
            {
                eMVDataField = value;
                RaisePropertyChanged("EMVData");
            }
        }

        [XmlElement(Order = 24)]
        public SecureECommerceType SecureECommerce
        {
            get
            {
                return secureECommerceField;
            }
            set
            {
                secureECommerceField = value;
                RaisePropertyChanged("SecureECommerce");
            }
        }

        [XmlElement(Order = 25)]
        public TagDataType TagData
        {
            get
            {
                return tagDataField;
            }
            set
            {
                tagDataField = value;
                RaisePropertyChanged("TagData");
            }
        }

        [XmlElement(Order = 26)]
        public CPCDataType CPCData
        {
            get
            {
                return cPCDataField;
            }
            set
            {
                cPCDataField = value;
                RaisePropertyChanged("CPCData");
            }
        }

        [XmlElement(Order = 27)]
        public CardOnFileDataType CardOnFileData
        {
            get
            {
                return cardOnFileDataField;
            }
            set
            {
                cardOnFileDataField = value;
                RaisePropertyChanged("CardOnFileData");
            }
        }

        [XmlElement(Order = 28)]
        public decimal CashbackAmtInfo
        {
            get
            {
                return cashbackAmtInfoField;
            }
            set
            {
                cashbackAmtInfoField = value;
                RaisePropertyChanged("CashbackAmtInfo");
            }
        }

        [XmlIgnore]
        public bool CashbackAmtInfoSpecified
        {
            get
            {
                return cashbackAmtInfoFieldSpecified;
            }
            set
            {
                cashbackAmtInfoFieldSpecified = value;
                RaisePropertyChanged("CashbackAmtInfoSpecified");
            }
        }

        [XmlElement(Order = 29)]
        public IPSelectedTermsReqType IPSelectedTerms
        {
            get
            {
                return iPSelectedTermsField;
            }
            set
            {
                iPSelectedTermsField = value;
                RaisePropertyChanged("IPSelectedTerms");
            }
        }

        [XmlElement(Order = 30)]
        public CurrConversionDataType CurrencyConversion
        {
            get
            {
                return currencyConversionField;
            }
            set
            {
                currencyConversionField = value;
                RaisePropertyChanged("CurrencyConversion");
            }
        }

        [XmlElement(Order = 31)]
        public booleanType BillPay
        {
            get
            {
                return billPayField;
            }
            set
            {
                billPayField = value;
                RaisePropertyChanged("BillPay");
            }
        }

        [XmlIgnore]
        public bool BillPaySpecified
        {
            get
            {
                return billPayFieldSpecified;
            }
            set
            {
                billPayFieldSpecified = value;
                RaisePropertyChanged("BillPaySpecified");
            }
        }

        [XmlElement(Order = 32)]
        public Secure3DType Secure3D
        {
            get
            {
                return secure3DField;
            }
            set
            {
                secure3DField = value;
                RaisePropertyChanged("Secure3D");
            }
        }

        [XmlElement(Order = 33)]
        public WalletDataType WalletData
        {
            get
            {
                return walletDataField;
            }
            set
            {
                walletDataField = value;
                RaisePropertyChanged("WalletData");
            }
        }

        [XmlElement(Order = 34)]
        public SubMerchantDataType SubMerchantData
        {
            get
            {
                return subMerchantDataField;
            }
            set
            {
                subMerchantDataField = value;
                RaisePropertyChanged("SubMerchantData");
            }
        }

        [XmlElement(Order = 35)]
        public accountReferenceReqType AccountReferenceReq
        {
            get
            {
                return accountReferenceReqField;
            }
            set
            {
                accountReferenceReqField = value;
                RaisePropertyChanged("AccountReferenceReq");
            }
        }

        [XmlIgnore]
        public bool AccountReferenceReqSpecified
        {
            get
            {
                return accountReferenceReqFieldSpecified;
            }
            set
            {
                accountReferenceReqFieldSpecified = value;
                RaisePropertyChanged("AccountReferenceReqSpecified");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
