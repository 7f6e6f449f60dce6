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
	public class EMVDataType : INotifyPropertyChanged
	{
		private string eMVTagDataField;

		private emvChipConditionType eMVChipConditionField;

		private bool eMVChipConditionFieldSpecified;

		private string pINBlockField;

		[XmlElement(Order = 0)]
		public string EMVTagData
		{
			get
			{
				return eMVTagDataField;
			}
			set
			{
				eMVTagDataField = value;
				RaisePropertyChanged("EMVTagData");
			}
		}

		[XmlElement(Order = 1)]
		public emvChipConditionType EMVChipCondition
		{
			get
			{
				return eMVChipConditionField;
			}
			set
			{
				eMVChipConditionField = value;
				RaisePropertyChanged("EMVChipCondition");
			}
		}

		[XmlIgnore]
		public bool EMVChipConditionSpecified
		{
			get
			{
				return eMVChipConditionFieldSpecified;
			}
			set
			{
				eMVChipConditionFieldSpecified = value;
				RaisePropertyChanged("EMVChipConditionSpecified");
			}
		}

		[XmlElement(Order = 2)]
		public string PINBlock
		{
			get
			{
				return pINBlockField;
			}
			set
			{
				pINBlockField = value;
				RaisePropertyChanged("PINBlock");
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
