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
	public class RewardCashRedeemBlock1Type : INotifyPropertyChanged
	{
		private CardDataType cardDataField;

		private decimal amtField;

		private CardHolderDataType cardHolderDataField;

		private RedemptionDataType redemptionDataField;

		[XmlElement(Order = 0)]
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

		[XmlElement(Order = 2)]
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

		[XmlElement(Order = 3)]
		public RedemptionDataType RedemptionData
		{
			get
			{
				return redemptionDataField;
			}
			set
			{
				redemptionDataField = value;
				RaisePropertyChanged("RedemptionData");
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
