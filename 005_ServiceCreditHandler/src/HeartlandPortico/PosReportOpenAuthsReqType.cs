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
	public class PosReportOpenAuthsReqType : INotifyPropertyChanged
	{
		private int deviceIdField;

		private bool deviceIdFieldSpecified;

		private tzoneConversionType tzConversionField;

		public PosReportOpenAuthsReqType()
		{
			tzConversionField = tzoneConversionType.UTC;
		}

		[XmlElement(Order = 0)]
		public int DeviceId
		{
			get
			{
				return deviceIdField;
			}
			set
			{
				deviceIdField = value;
				RaisePropertyChanged("DeviceId");
			}
		}

		[XmlIgnore]
		public bool DeviceIdSpecified
		{
			get
			{
				return deviceIdFieldSpecified;
			}
			set
			{
				deviceIdFieldSpecified = value;
				RaisePropertyChanged("DeviceIdSpecified");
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
