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
    public class DirectMktDataType : INotifyPropertyChanged
    {
        private string directMktInvoiceNbrField;

        private int directMktShipMonthField;

        private int directMktShipDayField;

        [XmlElement(Order = 0)]
        public string DirectMktInvoiceNbr
        {
            get
            {
                return directMktInvoiceNbrField;
            }
            set
            {
                directMktInvoiceNbrField = value;
                RaisePropertyChanged("DirectMktInvoiceNbr");
            }
        }

        [XmlElement(Order = 1)]
        public int DirectMktShipMonth
        {
            get
            {
                return directMktShipMonthField;
            }
            set
            {
                directMktShipMonthField = value;
                RaisePropertyChanged("DirectMktShipMonth");
            }
        }

        [XmlElement(Order = 2)]
        public int DirectMktShipDay
        {
            get
            {
                return directMktShipDayField;
            }
            set
            {
                directMktShipDayField = value;
                RaisePropertyChanged("DirectMktShipDay");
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
