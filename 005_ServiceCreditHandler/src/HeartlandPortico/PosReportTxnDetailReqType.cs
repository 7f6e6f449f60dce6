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
	public class PosReportTxnDetailReqType : INotifyPropertyChanged
	{
		private long txnIdField;

		private tzoneConversionType tzConversionField;

		private string x_global_transaction_idField;

		public PosReportTxnDetailReqType()
		{
			txnIdField = -1L;
			tzConversionField = tzoneConversionType.UTC;
		}

		[XmlElement(Order = 0)]
		[DefaultValue(typeof(long), "-1")]
		public long TxnId
		{
			get
			{
				return txnIdField;
			}
			set
			{
				txnIdField = value;
				RaisePropertyChanged("TxnId");
			}
		}

		[XmlElement(Order = 1)]
		[DefaultValue(tzoneConversionType.UTC)]
		public tzoneConversionType TzConversion
		{
			get
			{
				return tzConversionField;
			}
			set
			{
				tzConversionField = value;
				RaisePropertyChanged("TzConversion");
			}
		}

		[XmlElement(Order = 2)]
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
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
