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
	public class RewardCashGiftDetailsType : INotifyPropertyChanged
	{
		private string giftCodeField;

		private int quantityField;

		private bool quantityFieldSpecified;

		[XmlElement(Order = 0)]
		public string GiftCode
		{
			get
			{
				return giftCodeField;
			}
			set
			{
				giftCodeField = value;
				RaisePropertyChanged("GiftCode");
			}
		}

		[XmlElement(Order = 1)]
		public int Quantity
		{
			get
			{
				return quantityField;
			}
			set
			{
				quantityField = value;
				RaisePropertyChanged("Quantity");
			}
		}

		[XmlIgnore]
		public bool QuantitySpecified
		{
			get
			{
				return quantityFieldSpecified;
			}
			set
			{
				quantityFieldSpecified = value;
				RaisePropertyChanged("QuantitySpecified");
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
