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
	public class RedemptionDataType : INotifyPropertyChanged
	{
		private RewardCashGiftDetailsType[] redeemItemDetailsField;

		private decimal cashDiscountUsedField;

		private bool cashDiscountUsedFieldSpecified;

		[XmlArray(Order = 0)]
		[XmlArrayItem("GiftCodeQuantityPair", IsNullable = false)]
		public RewardCashGiftDetailsType[] RedeemItemDetails
		{
			get
			{
				return redeemItemDetailsField;
			}
			set
			{
				redeemItemDetailsField = value;
				RaisePropertyChanged("RedeemItemDetails");
			}
		}

		[XmlElement(Order = 1)]
		public decimal CashDiscountUsed
		{
			get
			{
				return cashDiscountUsedField;
			}
			set
			{
				cashDiscountUsedField = value;
				RaisePropertyChanged("CashDiscountUsed");
			}
		}

		[XmlIgnore]
		public bool CashDiscountUsedSpecified
		{
			get
			{
				return cashDiscountUsedFieldSpecified;
			}
			set
			{
				cashDiscountUsedFieldSpecified = value;
				RaisePropertyChanged("CashDiscountUsedSpecified");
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
