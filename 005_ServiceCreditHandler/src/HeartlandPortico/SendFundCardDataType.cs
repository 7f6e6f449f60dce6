namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class SendFundCardDataType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private object itemField;

        private EncryptionDataType encryptionDataField;

        /// <remarks/>
        [XmlElement("ManualEntry", typeof(SendFundCardDataTypeManualEntry), Order = 0)]
        [XmlElement("TrackData", typeof(CardDataTypeTrackData), Order = 0)]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public EncryptionDataType EncryptionData
        {
            get
            {
                return this.encryptionDataField;
            }
            set
            {
                this.encryptionDataField = value;
                this.RaisePropertyChanged("EncryptionData");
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
