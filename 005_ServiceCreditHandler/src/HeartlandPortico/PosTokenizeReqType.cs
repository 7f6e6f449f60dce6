namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosTokenizeReqType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private TokenizeBlock1Type block1Field;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public TokenizeBlock1Type Block1
        {
            get
            {
                return this.block1Field;
            }
            set
            {
                this.block1Field = value;
                this.RaisePropertyChanged("Block1");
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
