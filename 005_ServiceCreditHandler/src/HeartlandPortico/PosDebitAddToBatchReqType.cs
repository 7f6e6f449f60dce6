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
    public class PosDebitAddToBatchReqType : INotifyPropertyChanged
    {
        private long gatewayTxnIdField;

        private accountTypeType accountTypeField;

        private bool accountTypeFieldSpecified;

        private decimal amtField;

        private bool amtFieldSpecified;

        private string messageAuthenticationCodeField;

        private string posSequenceNbrField;

        private TagDataType tagDataField;

        private string x_global_transaction_idField;

        public PosDebitAddToBatchReqType()
        {
            gatewayTxnIdField = -1L;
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
        public accountTypeType AccountType
        {
            get
            {
                return accountTypeField;
            }
            set
            {
                accountTypeField = value;
                RaisePropertyChanged("AccountType");
            }
        }

        [XmlIgnore]
        public bool AccountTypeSpecified
        {
            get
            {
                return accountTypeFieldSpecified;
            }
            set
            {
                accountTypeFieldSpecified = value;
                RaisePropertyChanged("AccountTypeSpecified");
            }
        }

        [XmlElement(Order = 2)]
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

        [XmlElement(Order = 3)]
        public string MessageAuthenticationCode
        {
            get
            {
                return messageAuthenticationCodeField;
            }
            set
            {
                messageAuthenticationCodeField = value;
                RaisePropertyChanged("MessageAuthenticationCode");
            }
        }

        [XmlElement(Order = 4)]
        public string PosSequenceNbr
        {
            get
            {
                return posSequenceNbrField;
            }
            set
            {
                posSequenceNbrField = value;
                RaisePropertyChanged("PosSequenceNbr");
            }
        }

        [XmlElement(Order = 5)]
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

        [XmlElement(Order = 6)]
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
