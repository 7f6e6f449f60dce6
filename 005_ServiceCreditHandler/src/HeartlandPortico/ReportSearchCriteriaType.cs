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
	public class ReportSearchCriteriaType : INotifyPropertyChanged
	{
		private ReportSearchSiteTraceCriteriaType siteTraceCriteriaField;

		[XmlElement(Order = 0)]
		public ReportSearchSiteTraceCriteriaType SiteTraceCriteria
		{
			get
			{
				return siteTraceCriteriaField;
			}
			set
			{
				siteTraceCriteriaField = value;
				RaisePropertyChanged("SiteTraceCriteria");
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
