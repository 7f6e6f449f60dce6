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
	public class PosRewardCashRedeemReqType : INotifyPropertyChanged
	{
		private RewardCashRedeemBlock1Type block1Field;

		[XmlElement(Order = 0)]
		public RewardCashRedeemBlock1Type Block1
		{
			get
			{
				return block1Field;
			}
			set
			{
				block1Field = value;
				RaisePropertyChanged("Block1");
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
