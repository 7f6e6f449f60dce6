using System;
using System.Xml.Serialization;

namespace Service.CreditHandler.HeartlandPortico
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class origTxnRefDataType : object, System.ComponentModel.INotifyPropertyChanged
	{

		private string authCodeField;

		private string cardNbrLastFourField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public string AuthCode
		{
			get
			{
				return this.authCodeField;
			}
			set
			{
				this.authCodeField = value;
				this.RaisePropertyChanged("AuthCode");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public string CardNbrLastFour
		{
			get
			{
				return this.cardNbrLastFourField;
			}
			set
			{
				this.cardNbrLastFourField = value;
				this.RaisePropertyChanged("CardNbrLastFour");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class PosCreditSaleReqType : object, System.ComponentModel.INotifyPropertyChanged
	{

		private CreditSaleReqBlock1Type block1Field;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public CreditSaleReqBlock1Type Block1
		{
			get
			{
				return this.block1Field;
			}
			set
			{
				this.block1Field = value;
				this.RaisePropertyChanged("Block1");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class CreditReversalReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged
	{

		private long gatewayTxnIdField;

		private bool gatewayTxnIdFieldSpecified;

		private CardDataType cardDataField;

		private decimal amtField;

		private decimal authAmtField;

		private bool authAmtFieldSpecified;

		private eCommerceType ecommerceField;

		private bool ecommerceFieldSpecified;

		private AdditionalTxnFieldsType additionalTxnFieldsField;

		private string clientTxnIdField;

		private string eMVTagDataField;

		private TagDataType tagDataField;

		private string x_global_transaction_idField;

		private CurrConversionDataType currencyConversionField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public long GatewayTxnId
		{
			get
			{
				return this.gatewayTxnIdField;
			}
			set
			{
				this.gatewayTxnIdField = value;
				this.RaisePropertyChanged("GatewayTxnId");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool GatewayTxnIdSpecified
		{
			get
			{
				return this.gatewayTxnIdFieldSpecified;
			}
			set
			{
				this.gatewayTxnIdFieldSpecified = value;
				this.RaisePropertyChanged("GatewayTxnIdSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public CardDataType CardData
		{
			get
			{
				return this.cardDataField;
			}
			set
			{
				this.cardDataField = value;
				this.RaisePropertyChanged("CardData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 2)]
		public decimal Amt
		{
			get
			{
				return this.amtField;
			}
			set
			{
				this.amtField = value;
				this.RaisePropertyChanged("Amt");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public decimal AuthAmt
		{
			get
			{
				return this.authAmtField;
			}
			set
			{
				this.authAmtField = value;
				this.RaisePropertyChanged("AuthAmt");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AuthAmtSpecified
		{
			get
			{
				return this.authAmtFieldSpecified;
			}
			set
			{
				this.authAmtFieldSpecified = value;
				this.RaisePropertyChanged("AuthAmtSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 4)]
		public eCommerceType Ecommerce
		{
			get
			{
				return this.ecommerceField;
			}
			set
			{
				this.ecommerceField = value;
				this.RaisePropertyChanged("Ecommerce");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EcommerceSpecified
		{
			get
			{
				return this.ecommerceFieldSpecified;
			}
			set
			{
				this.ecommerceFieldSpecified = value;
				this.RaisePropertyChanged("EcommerceSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 5)]
		public AdditionalTxnFieldsType AdditionalTxnFields
		{
			get
			{
				return this.additionalTxnFieldsField;
			}
			set
			{
				this.additionalTxnFieldsField = value;
				this.RaisePropertyChanged("AdditionalTxnFields");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 6)]
		public string ClientTxnId
		{
			get
			{
				return this.clientTxnIdField;
			}
			set
			{
				this.clientTxnIdField = value;
				this.RaisePropertyChanged("ClientTxnId");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 7)]
		public string EMVTagData
		{
			get
			{
				return this.eMVTagDataField;
			}
			set
			{
				this.eMVTagDataField = value;
				this.RaisePropertyChanged("EMVTagData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 8)]
		public TagDataType TagData
		{
			get
			{
				return this.tagDataField;
			}
			set
			{
				this.tagDataField = value;
				this.RaisePropertyChanged("TagData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 9)]
		public string x_global_transaction_id
		{
			get
			{
				return this.x_global_transaction_idField;
			}
			set
			{
				this.x_global_transaction_idField = value;
				this.RaisePropertyChanged("x_global_transaction_id");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 10)]
		public CurrConversionDataType CurrencyConversion
		{
			get
			{
				return this.currencyConversionField;
			}
			set
			{
				this.currencyConversionField = value;
				this.RaisePropertyChanged("CurrencyConversion");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class PosCreditReversalReqType : object, System.ComponentModel.INotifyPropertyChanged
	{

		private CreditReversalReqBlock1Type block1Field;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public CreditReversalReqBlock1Type Block1
		{
			get
			{
				return this.block1Field;
			}
			set
			{
				this.block1Field = value;
				this.RaisePropertyChanged("Block1");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class CreditReturnReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged
	{

		private long gatewayTxnIdField;

		private bool gatewayTxnIdFieldSpecified;

		private string authCodeField;

		private CardDataType cardDataField;

		private decimal amtField;

		private string pinBlockField;

		private CardHolderDataType cardHolderDataField;

		private DirectMktDataType directMktDataField;

		private booleanType allowDupField;

		private bool allowDupFieldSpecified;

		private eCommerceType ecommerceField;

		private bool ecommerceFieldSpecified;

		private AdditionalTxnFieldsType additionalTxnFieldsField;

		private decimal surchargeAmtInfoField;

		private bool surchargeAmtInfoFieldSpecified;

		private EMVDataType eMVDataField;

		private TagDataType tagDataField;

		private string x_global_transaction_idField;

		private CardOnFileDataType cardOnFileDataField;

		private CurrConversionDataType currencyConversionField;

		private SubMerchantDataType subMerchantDataField;

		private string txnDescriptorField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public long GatewayTxnId
		{
			get
			{
				return this.gatewayTxnIdField;
			}
			set
			{
				this.gatewayTxnIdField = value;
				this.RaisePropertyChanged("GatewayTxnId");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool GatewayTxnIdSpecified
		{
			get
			{
				return this.gatewayTxnIdFieldSpecified;
			}
			set
			{
				this.gatewayTxnIdFieldSpecified = value;
				this.RaisePropertyChanged("GatewayTxnIdSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public string AuthCode
		{
			get
			{
				return this.authCodeField;
			}
			set
			{
				this.authCodeField = value;
				this.RaisePropertyChanged("AuthCode");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 2)]
		public CardDataType CardData
		{
			get
			{
				return this.cardDataField;
			}
			set
			{
				this.cardDataField = value;
				this.RaisePropertyChanged("CardData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public decimal Amt
		{
			get
			{
				return this.amtField;
			}
			set
			{
				this.amtField = value;
				this.RaisePropertyChanged("Amt");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 4)]
		public string PinBlock
		{
			get
			{
				return this.pinBlockField;
			}
			set
			{
				this.pinBlockField = value;
				this.RaisePropertyChanged("PinBlock");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 5)]
		public CardHolderDataType CardHolderData
		{
			get
			{
				return this.cardHolderDataField;
			}
			set
			{
				this.cardHolderDataField = value;
				this.RaisePropertyChanged("CardHolderData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 6)]
		public DirectMktDataType DirectMktData
		{
			get
			{
				return this.directMktDataField;
			}
			set
			{
				this.directMktDataField = value;
				this.RaisePropertyChanged("DirectMktData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 7)]
		public booleanType AllowDup
		{
			get
			{
				return this.allowDupField;
			}
			set
			{
				this.allowDupField = value;
				this.RaisePropertyChanged("AllowDup");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowDupSpecified
		{
			get
			{
				return this.allowDupFieldSpecified;
			}
			set
			{
				this.allowDupFieldSpecified = value;
				this.RaisePropertyChanged("AllowDupSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 8)]
		public eCommerceType Ecommerce
		{
			get
			{
				return this.ecommerceField;
			}
			set
			{
				this.ecommerceField = value;
				this.RaisePropertyChanged("Ecommerce");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EcommerceSpecified
		{
			get
			{
				return this.ecommerceFieldSpecified;
			}
			set
			{
				this.ecommerceFieldSpecified = value;
				this.RaisePropertyChanged("EcommerceSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 9)]
		public AdditionalTxnFieldsType AdditionalTxnFields
		{
			get
			{
				return this.additionalTxnFieldsField;
			}
			set
			{
				this.additionalTxnFieldsField = value;
				this.RaisePropertyChanged("AdditionalTxnFields");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 10)]
		public decimal SurchargeAmtInfo
		{
			get
			{
				return this.surchargeAmtInfoField;
			}
			set
			{
				this.surchargeAmtInfoField = value;
				this.RaisePropertyChanged("SurchargeAmtInfo");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SurchargeAmtInfoSpecified
		{
			get
			{
				return this.surchargeAmtInfoFieldSpecified;
			}
			set
			{
				this.surchargeAmtInfoFieldSpecified = value;
				this.RaisePropertyChanged("SurchargeAmtInfoSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 11)]
		public EMVDataType EMVData
		{
			get
			{
				return this.eMVDataField;
			}
			set
			{
				this.eMVDataField = value;
				this.RaisePropertyChanged("EMVData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 12)]
		public TagDataType TagData
		{
			get
			{
				return this.tagDataField;
			}
			set
			{
				this.tagDataField = value;
				this.RaisePropertyChanged("TagData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 13)]
		public string x_global_transaction_id
		{
			get
			{
				return this.x_global_transaction_idField;
			}
			set
			{
				this.x_global_transaction_idField = value;
				this.RaisePropertyChanged("x_global_transaction_id");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 14)]
		public CardOnFileDataType CardOnFileData
		{
			get
			{
				return this.cardOnFileDataField;
			}
			set
			{
				this.cardOnFileDataField = value;
				this.RaisePropertyChanged("CardOnFileData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 15)]
		public CurrConversionDataType CurrencyConversion
		{
			get
			{
				return this.currencyConversionField;
			}
			set
			{
				this.currencyConversionField = value;
				this.RaisePropertyChanged("CurrencyConversion");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 16)]
		public SubMerchantDataType SubMerchantData
		{
			get
			{
				return this.subMerchantDataField;
			}
			set
			{
				this.subMerchantDataField = value;
				this.RaisePropertyChanged("SubMerchantData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 17)]
		public string TxnDescriptor
		{
			get
			{
				return this.txnDescriptorField;
			}
			set
			{
				this.txnDescriptorField = value;
				this.RaisePropertyChanged("TxnDescriptor");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class PosCreditReturnReqType : object, System.ComponentModel.INotifyPropertyChanged
	{

		private CreditReturnReqBlock1Type block1Field;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public CreditReturnReqBlock1Type Block1
		{
			get
			{
				return this.block1Field;
			}
			set
			{
				this.block1Field = value;
				this.RaisePropertyChanged("Block1");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class CreditOfflineSaleReqBlock1Type : object, System.ComponentModel.INotifyPropertyChanged
	{

		private long gatewayTxnIdField;

		private bool gatewayTxnIdFieldSpecified;

		private string x_global_transaction_idField;

		private CardDataType cardDataField;

		private decimal amtField;

		private decimal gratuityAmtInfoField;

		private bool gratuityAmtInfoFieldSpecified;

		private booleanType cPCReqField;

		private bool cPCReqFieldSpecified;

		private string offlineAuthCodeField;

		private CardHolderDataType cardHolderDataField;

		private DirectMktDataType directMktDataField;

		private booleanType allowDupField;

		private bool allowDupFieldSpecified;

		private LodgingDataType lodgingDataField;

		private AutoSubstantiationType autoSubstantiationField;

		private AdditionalTxnFieldsType additionalTxnFieldsField;

		private eCommerceType ecommerceField;

		private bool ecommerceFieldSpecified;

		private decimal convenienceAmtInfoField;

		private bool convenienceAmtInfoFieldSpecified;

		private decimal shippingAmtInfoField;

		private bool shippingAmtInfoFieldSpecified;

		private decimal surchargeAmtInfoField;

		private bool surchargeAmtInfoFieldSpecified;

		private string eMVTagDataField;

		private TagDataType tagDataField;

		private CPCDataType cPCDataField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public long GatewayTxnId
		{
			get
			{
				return this.gatewayTxnIdField;
			}
			set
			{
				this.gatewayTxnIdField = value;
				this.RaisePropertyChanged("GatewayTxnId");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool GatewayTxnIdSpecified
		{
			get
			{
				return this.gatewayTxnIdFieldSpecified;
			}
			set
			{
				this.gatewayTxnIdFieldSpecified = value;
				this.RaisePropertyChanged("GatewayTxnIdSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public string x_global_transaction_id
		{
			get
			{
				return this.x_global_transaction_idField;
			}
			set
			{
				this.x_global_transaction_idField = value;
				this.RaisePropertyChanged("x_global_transaction_id");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 2)]
		public CardDataType CardData
		{
			get
			{
				return this.cardDataField;
			}
			set
			{
				this.cardDataField = value;
				this.RaisePropertyChanged("CardData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public decimal Amt
		{
			get
			{
				return this.amtField;
			}
			set
			{
				this.amtField = value;
				this.RaisePropertyChanged("Amt");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 4)]
		public decimal GratuityAmtInfo
		{
			get
			{
				return this.gratuityAmtInfoField;
			}
			set
			{
				this.gratuityAmtInfoField = value;
				this.RaisePropertyChanged("GratuityAmtInfo");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool GratuityAmtInfoSpecified
		{
			get
			{
				return this.gratuityAmtInfoFieldSpecified;
			}
			set
			{
				this.gratuityAmtInfoFieldSpecified = value;
				this.RaisePropertyChanged("GratuityAmtInfoSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 5)]
		public booleanType CPCReq
		{
			get
			{
				return this.cPCReqField;
			}
			set
			{
				this.cPCReqField = value;
				this.RaisePropertyChanged("CPCReq");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CPCReqSpecified
		{
			get
			{
				return this.cPCReqFieldSpecified;
			}
			set
			{
				this.cPCReqFieldSpecified = value;
				this.RaisePropertyChanged("CPCReqSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 6)]
		public string OfflineAuthCode
		{
			get
			{
				return this.offlineAuthCodeField;
			}
			set
			{
				this.offlineAuthCodeField = value;
				this.RaisePropertyChanged("OfflineAuthCode");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 7)]
		public CardHolderDataType CardHolderData
		{
			get
			{
				return this.cardHolderDataField;
			}
			set
			{
				this.cardHolderDataField = value;
				this.RaisePropertyChanged("CardHolderData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 8)]
		public DirectMktDataType DirectMktData
		{
			get
			{
				return this.directMktDataField;
			}
			set
			{
				this.directMktDataField = value;
				this.RaisePropertyChanged("DirectMktData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 9)]
		public booleanType AllowDup
		{
			get
			{
				return this.allowDupField;
			}
			set
			{
				this.allowDupField = value;
				this.RaisePropertyChanged("AllowDup");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowDupSpecified
		{
			get
			{
				return this.allowDupFieldSpecified;
			}
			set
			{
				this.allowDupFieldSpecified = value;
				this.RaisePropertyChanged("AllowDupSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 10)]
		public LodgingDataType LodgingData
		{
			get
			{
				return this.lodgingDataField;
			}
			set
			{
				this.lodgingDataField = value;
				this.RaisePropertyChanged("LodgingData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 11)]
		public AutoSubstantiationType AutoSubstantiation
		{
			get
			{
				return this.autoSubstantiationField;
			}
			set
			{
				this.autoSubstantiationField = value;
				this.RaisePropertyChanged("AutoSubstantiation");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 12)]
		public AdditionalTxnFieldsType AdditionalTxnFields
		{
			get
			{
				return this.additionalTxnFieldsField;
			}
			set
			{
				this.additionalTxnFieldsField = value;
				this.RaisePropertyChanged("AdditionalTxnFields");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 13)]
		public eCommerceType Ecommerce
		{
			get
			{
				return this.ecommerceField;
			}
			set
			{
				this.ecommerceField = value;
				this.RaisePropertyChanged("Ecommerce");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EcommerceSpecified
		{
			get
			{
				return this.ecommerceFieldSpecified;
			}
			set
			{
				this.ecommerceFieldSpecified = value;
				this.RaisePropertyChanged("EcommerceSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 14)]
		public decimal ConvenienceAmtInfo
		{
			get
			{
				return this.convenienceAmtInfoField;
			}
			set
			{
				this.convenienceAmtInfoField = value;
				this.RaisePropertyChanged("ConvenienceAmtInfo");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ConvenienceAmtInfoSpecified
		{
			get
			{
				return this.convenienceAmtInfoFieldSpecified;
			}
			set
			{
				this.convenienceAmtInfoFieldSpecified = value;
				this.RaisePropertyChanged("ConvenienceAmtInfoSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 15)]
		public decimal ShippingAmtInfo
		{
			get
			{
				return this.shippingAmtInfoField;
			}
			set
			{
				this.shippingAmtInfoField = value;
				this.RaisePropertyChanged("ShippingAmtInfo");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ShippingAmtInfoSpecified
		{
			get
			{
				return this.shippingAmtInfoFieldSpecified;
			}
			set
			{
				this.shippingAmtInfoFieldSpecified = value;
				this.RaisePropertyChanged("ShippingAmtInfoSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 16)]
		public decimal SurchargeAmtInfo
		{
			get
			{
				return this.surchargeAmtInfoField;
			}
			set
			{
				this.surchargeAmtInfoField = value;
				this.RaisePropertyChanged("SurchargeAmtInfo");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SurchargeAmtInfoSpecified
		{
			get
			{
				return this.surchargeAmtInfoFieldSpecified;
			}
			set
			{
				this.surchargeAmtInfoFieldSpecified = value;
				this.RaisePropertyChanged("SurchargeAmtInfoSpecified");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 17)]
		public string EMVTagData
		{
			get
			{
				return this.eMVTagDataField;
			}
			set
			{
				this.eMVTagDataField = value;
				this.RaisePropertyChanged("EMVTagData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 18)]
		public TagDataType TagData
		{
			get
			{
				return this.tagDataField;
			}
			set
			{
				this.tagDataField = value;
				this.RaisePropertyChanged("TagData");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 19)]
		public CPCDataType CPCData
		{
			get
			{
				return this.cPCDataField;
			}
			set
			{
				this.cPCDataField = value;
				this.RaisePropertyChanged("CPCData");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://Hps.Exchange.PosGateway")]
	public class PosCreditOfflineSaleReqType : object, System.ComponentModel.INotifyPropertyChanged
	{

		private CreditOfflineSaleReqBlock1Type block1Field;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public CreditOfflineSaleReqBlock1Type Block1
		{
			get
			{
				return this.block1Field;
			}
			set
			{
				this.block1Field = value;
				this.RaisePropertyChanged("Block1");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
