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
	public class PosReportSearchReqType : INotifyPropertyChanged
	{
		private booleanType returnHeaderOnlyField;

		private DateTime rptStartUtcDTField;

		private bool rptStartUtcDTFieldSpecified;

		private DateTime rptEndUtcDTField;

		private bool rptEndUtcDTFieldSpecified;

		private int deviceIdField;

		private bool deviceIdFieldSpecified;

		private ReportSearchCriteriaType criteriaField;

		private tzoneConversionType tzConversionField;

		public PosReportSearchReqType()
		{
			tzConversionField = tzoneConversionType.UTC;
		}

		[XmlElement(Order = 0)]
		public booleanType ReturnHeaderOnly
		{
			get
			{
				return returnHeaderOnlyField;
			}
			set
			{
				returnHeaderOnlyField = value;
				RaisePropertyChanged("ReturnHeaderOnly");
			}
		}

		[XmlElement(Order = 1)]
		public DateTime RptStartUtcDT
		{
			get
			{
				return rptStartUtcDTField;
			}
			set
			{
				rptStartUtcDTField = value;
				RaisePropertyChanged("RptStartUtcDT");
			}
		}

		[XmlIgnore]
		public bool RptStartUtcDTSpecified
		{
			get
			{
				return rptStartUtcDTFieldSpecified;
			}
			set
			{
				rptStartUtcDTFieldSpecified = value;
				RaisePropertyChanged("RptStartUtcDTSpecified");
			}
		}

		[XmlElement(Order = 2)]
		public DateTime RptEndUtcDT
		{
			get
			{
				return rptEndUtcDTField;
			}
			set
			{
				rptEndUtcDTField = value;
				RaisePropertyChanged("RptEndUtcDT");
			}
		}

		[XmlIgnore]
		public bool RptEndUtcDTSpecified
		{
			get
			{
				return rptEndUtcDTFieldSpecified;
			}
			set
			{
				rptEndUtcDTFieldSpecified = value;
				RaisePropertyChanged("RptEndUtcDTSpecified");
			}
		}

		[XmlElement(Order = 3)]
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

		[XmlElement(Order = 4)]
		public ReportSearchCriteriaType Criteria
		{
			get
			{
				return criteriaField;
			}
			set
			{
				criteriaField = value;
				RaisePropertyChanged("Criteria");
			}
		}

		[XmlElement(Order = 5)]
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
