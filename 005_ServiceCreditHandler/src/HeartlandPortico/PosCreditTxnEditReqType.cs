using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Service.CreditHandler.HeartlandPortico
{
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosCreditTxnEditReqType : INotifyPropertyChanged
    {
        private long gatewayTxnIdField;

        private decimal amtField;

        private bool amtFieldSpecified;

        private decimal gratuityAmtInfoField;

        private bool gratuityAmtInfoFieldSpecified;

        private LodgingDataEditType lodgingDataEditField;

        private DirectMktDataType directMktDataField;

        private decimal surchargeAmtInfoField;

        private bool surchargeAmtInfoFieldSpecified;

        private string eMVTagDataField;

        private TagDataType tagDataField;

        private string x_global_transaction_idField;

        private booleanType noShowField;

        private CurrConversionDataType currencyConversionField;

        public PosCreditTxnEditReqType()
        {
            gatewayTxnIdField = -1L;
            noShowField = booleanType.N;
        }

        [XmlElement(Order = 0)]
        [DefaultValue(typeof(long), "-1")]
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

        [XmlElement(Order = 1)]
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

        [XmlIgnore]
        public bool AmtSpecified
        {
            get
            {
                return amtFieldSpecified;
            }
            set
            {
                amtFieldSpecified = value;
                RaisePropertyChanged("AmtSpecified");
            }
        }

        [XmlElement(Order = 2)]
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

        [XmlElement(Order = 3)]
        public LodgingDataEditType LodgingDataEdit
        {
            get
            {
                return lodgingDataEditField;
            }
            set
            {
                lodgingDataEditField = value;
                RaisePropertyChanged("LodgingDataEdit");
            }
        }

        [XmlElement(Order = 4)]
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

        [XmlElement(Order = 5)]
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

        [XmlElement(Order = 6)]
        public string EMVTagData
        {
            get
            {
                return eMVTagDataField;
            }
            set
            {
                eMVTagDataField = value;
                RaisePropertyChanged("EMVTagData");
            }
        }

        [XmlElement(Order = 7)]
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

        [XmlElement(Order = 8)]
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

        [XmlElement(Order = 9)]
        [DefaultValue(booleanType.N)]
        public booleanType NoShow
        {
            get
            {
                return noShowField;
            }
            set
            {
                noShowField = value;
                RaisePropertyChanged("NoShow");
            }
        }

        [XmlElement(Order = 10)]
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
