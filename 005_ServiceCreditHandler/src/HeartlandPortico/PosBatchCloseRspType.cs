namespace Service.CreditHandler.HeartlandPortico
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
    public class PosBatchCloseRspType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private int batchIdField;

        private int txnCntField;

        private decimal totalAmtField;

        private int batchSeqNbrField;

        private int hostBatchNbrField;

        private bool hostBatchNbrFieldSpecified;

        private int hostTotalCntField;

        private bool hostTotalCntFieldSpecified;

        private decimal hostTotalAmtField;

        private bool hostTotalAmtFieldSpecified;

        private int processedDeviceIdField;

        private bool processedDeviceIdFieldSpecified;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public int BatchId
        {
            get
            {
                return this.batchIdField;
            }
            set
            {
                this.batchIdField = value;
                this.RaisePropertyChanged("BatchId");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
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
        [XmlElement(Order = 2)]
        public decimal TotalAmt
        {
            get
            {
                return this.totalAmtField;
            }
            set
            {
                this.totalAmtField = value;
                this.RaisePropertyChanged("TotalAmt");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public int BatchSeqNbr
        {
            get
            {
                return this.batchSeqNbrField;
            }
            set
            {
                this.batchSeqNbrField = value;
                this.RaisePropertyChanged("BatchSeqNbr");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public int HostBatchNbr
        {
            get
            {
                return this.hostBatchNbrField;
            }
            set
            {
                this.hostBatchNbrField = value;
                this.RaisePropertyChanged("HostBatchNbr");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool HostBatchNbrSpecified
        {
            get
            {
                return this.hostBatchNbrFieldSpecified;
            }
            set
            {
                this.hostBatchNbrFieldSpecified = value;
                this.RaisePropertyChanged("HostBatchNbrSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public int HostTotalCnt
        {
            get
            {
                return this.hostTotalCntField;
            }
            set
            {
                this.hostTotalCntField = value;
                this.RaisePropertyChanged("HostTotalCnt");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool HostTotalCntSpecified
        {
            get
            {
                return this.hostTotalCntFieldSpecified;
            }
            set
            {
                this.hostTotalCntFieldSpecified = value;
                this.RaisePropertyChanged("HostTotalCntSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public decimal HostTotalAmt
        {
            get
            {
                return this.hostTotalAmtField;
            }
            set
            {
                this.hostTotalAmtField = value;
                this.RaisePropertyChanged("HostTotalAmt");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool HostTotalAmtSpecified
        {
            get
            {
                return this.hostTotalAmtFieldSpecified;
            }
            set
            {
                this.hostTotalAmtFieldSpecified = value;
                this.RaisePropertyChanged("HostTotalAmtSpecified");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public int ProcessedDeviceId
        {
            get
            {
                return this.processedDeviceIdField;
            }
            set
            {
                this.processedDeviceIdField = value;
                this.RaisePropertyChanged("ProcessedDeviceId");
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ProcessedDeviceIdSpecified
        {
            get
            {
                return this.processedDeviceIdFieldSpecified;
            }
            set
            {
                this.processedDeviceIdFieldSpecified = value;
                this.RaisePropertyChanged("ProcessedDeviceIdSpecified");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
