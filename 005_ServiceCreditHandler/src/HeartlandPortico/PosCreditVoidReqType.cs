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
    public class PosCreditVoidReqType : INotifyPropertyChanged
    {
        private string x_global_transaction_idField;

        private long gatewayTxnIdField;

        public PosCreditVoidReqType()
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
