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
    public class AutoSubstantiationType : INotifyPropertyChanged
    {
        private AdditionalAmtType firstAdditionalAmtInfoField;

        private AdditionalAmtType secondAdditionalAmtInfoField;

        private AdditionalAmtType thirdAdditionalAmtInfoField;

        private AdditionalAmtType fourthAdditionalAmtInfoField;

        private string merchantVerificationValueField;

        private booleanType realTimeSubstantiationField;

        public AutoSubstantiationType()
        {
            merchantVerificationValueField = "0000000000";
            realTimeSubstantiationField = booleanType.N;
        }

        [XmlElement(Order = 0)]
        public AdditionalAmtType FirstAdditionalAmtInfo
        {
            get
            {
                return firstAdditionalAmtInfoField;
            }
            set
            {
                firstAdditionalAmtInfoField = value;
                RaisePropertyChanged("FirstAdditionalAmtInfo");
            }
        }

        [XmlElement(Order = 1)]
        public AdditionalAmtType SecondAdditionalAmtInfo
        {
            get
            {
                return secondAdditionalAmtInfoField;
            }
            set
            {
                secondAdditionalAmtInfoField = value;
                RaisePropertyChanged("SecondAdditionalAmtInfo");
            }
        }

        [XmlElement(Order = 2)]
        public AdditionalAmtType ThirdAdditionalAmtInfo
        {
            get
            {
                return thirdAdditionalAmtInfoField;
            }
            set
            {
                thirdAdditionalAmtInfoField = value;
                RaisePropertyChanged("ThirdAdditionalAmtInfo");
            }
        }

        [XmlElement(Order = 3)]
        public AdditionalAmtType FourthAdditionalAmtInfo
        {
            get
            {
                return fourthAdditionalAmtInfoField;
            }
            set
            {
                fourthAdditionalAmtInfoField = value;
                RaisePropertyChanged("FourthAdditionalAmtInfo");
            }
        }

        [XmlElement(Order = 4)]
        [DefaultValue("0000000000")]
        public string MerchantVerificationValue
        {
            get
            {
                return merchantVerificationValueField;
            }
            set
            {
                merchantVerificationValueField = value;
                RaisePropertyChanged("MerchantVerificationValue");
            }
        }

        [XmlElement(Order = 5)]
        [DefaultValue(booleanType.N)]
        public booleanType RealTimeSubstantiation
        {
            get
            {
                return realTimeSubstantiationField;
            }
            set
            {
                realTimeSubstantiationField = value;
                RaisePropertyChanged("RealTimeSubstantiation");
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
