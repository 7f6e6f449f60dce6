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
	public class SendFundsReqBlock1Type : INotifyPropertyChanged
	{
		private long gatewayTxnIdField;

		private bool gatewayTxnIdFieldSpecified;

		private string x_global_transaction_idField;

		private SendFundCardDataType cardDataField;

		private decimal amtField;

		private amountIndicatorType amountIndicatorField;

		private bool amountIndicatorFieldSpecified;

		private CardHolderDataType cardHolderDataField;

		private booleanType allowDupField;

		private bool allowDupFieldSpecified;

		private eCommerceType ecommerceField;

		private bool ecommerceFieldSpecified;

		private string txnDescriptorField;

		private decimal surchargeAmtInfoField;

		private bool surchargeAmtInfoFieldSpecified;

		private EMVDataType eMVDataField;

		private TagDataType tagDataField;

		private WalletDataType walletDataField;

		private SendFundsDataType sendFundsDataField;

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
		public SendFundCardDataType CardData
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

		[XmlElement(Order = 4)]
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

		[XmlElement(Order = 5)]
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

		[XmlElement(Order = 6)]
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

		[XmlElement(Order = 7)]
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

		[XmlElement(Order = 8)]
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

		[XmlElement(Order = 9)]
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

		[XmlElement(Order = 10)]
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

		[XmlElement(Order = 11)]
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

		[XmlElement(Order = 12)]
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

		[XmlElement(Order = 13)]
		public SendFundsDataType SendFundsData
		{
			get
			{
				return sendFundsDataField;
			}
			set
			{
				sendFundsDataField = value;
				RaisePropertyChanged("SendFundsData");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
