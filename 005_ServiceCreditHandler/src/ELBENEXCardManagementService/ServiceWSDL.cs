namespace Service.CreditHandler.ELBENEXCardManagementService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ps.alvaza.com/xsd")]
    public class PSPromoCampaign : PSResponse {
        
        private string attentionTypeField;
        
        private string campaignDescriptionField;
        
        private System.Nullable<decimal> campaignDiscountPercentField;
        
        private bool campaignDiscountPercentFieldSpecified;
        
        private System.Nullable<System.DateTime> campaignEndDateField;
        
        private bool campaignEndDateFieldSpecified;
        
        private long campaignIdField;
        
        private bool campaignIdFieldSpecified;
        
        private string campaignNameField;
        
        private int campaignPriorityField;
        
        private bool campaignPriorityFieldSpecified;
        
        private string campaignRecurScheduleField;
        
        private System.Nullable<System.DateTime> campaignStartDateField;
        
        private bool campaignStartDateFieldSpecified;
        
        private System.Nullable<decimal> campaignThresholdField;
        
        private bool campaignThresholdFieldSpecified;
        
        private string campaignTypeField;
        
        private int campaignTypeIdField;
        
        private bool campaignTypeIdFieldSpecified;
        
        private long cardIdField;
        
        private bool cardIdFieldSpecified;
        
        private string cardNumField;
        
        private string detailsField;
        
        private string deviceSerialCdField;
        
        private string locationAddress1Field;
        
        private string locationAddress2Field;
        
        private string locationCityField;
        
        private string locationCountryField;
        
        private string locationDescriptionField;
        
        private System.Nullable<System.DateTime> locationLastUsedDateField;
        
        private bool locationLastUsedDateFieldSpecified;
        
        private string locationNameField;
        
        private string locationPostalField;
        
        private int locationPriorityField;
        
        private bool locationPriorityFieldSpecified;
        
        private string locationProductTypeField;
        
        private int locationProximityMilesField;
        
        private bool locationProximityMilesFieldSpecified;
        
        private string locationStateField;
        
        private int locationUsedCountField;
        
        private bool locationUsedCountFieldSpecified;
        
        private string promoCodeField;
        
        private string titleField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string attentionType {
            get {
                return this.attentionTypeField;
            }
            set {
                this.attentionTypeField = value;
                this.RaisePropertyChanged("attentionType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string campaignDescription {
            get {
                return this.campaignDescriptionField;
            }
            set {
                this.campaignDescriptionField = value;
                this.RaisePropertyChanged("campaignDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<decimal> campaignDiscountPercent {
            get {
                return this.campaignDiscountPercentField;
            }
            set {
                this.campaignDiscountPercentField = value;
                this.RaisePropertyChanged("campaignDiscountPercent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignDiscountPercentSpecified {
            get {
                return this.campaignDiscountPercentFieldSpecified;
            }
            set {
                this.campaignDiscountPercentFieldSpecified = value;
                this.RaisePropertyChanged("campaignDiscountPercentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> campaignEndDate {
            get {
                return this.campaignEndDateField;
            }
            set {
                this.campaignEndDateField = value;
                this.RaisePropertyChanged("campaignEndDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignEndDateSpecified {
            get {
                return this.campaignEndDateFieldSpecified;
            }
            set {
                this.campaignEndDateFieldSpecified = value;
                this.RaisePropertyChanged("campaignEndDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long campaignId {
            get {
                return this.campaignIdField;
            }
            set {
                this.campaignIdField = value;
                this.RaisePropertyChanged("campaignId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignIdSpecified {
            get {
                return this.campaignIdFieldSpecified;
            }
            set {
                this.campaignIdFieldSpecified = value;
                this.RaisePropertyChanged("campaignIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string campaignName {
            get {
                return this.campaignNameField;
            }
            set {
                this.campaignNameField = value;
                this.RaisePropertyChanged("campaignName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int campaignPriority {
            get {
                return this.campaignPriorityField;
            }
            set {
                this.campaignPriorityField = value;
                this.RaisePropertyChanged("campaignPriority");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignPrioritySpecified {
            get {
                return this.campaignPriorityFieldSpecified;
            }
            set {
                this.campaignPriorityFieldSpecified = value;
                this.RaisePropertyChanged("campaignPrioritySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string campaignRecurSchedule {
            get {
                return this.campaignRecurScheduleField;
            }
            set {
                this.campaignRecurScheduleField = value;
                this.RaisePropertyChanged("campaignRecurSchedule");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=8)]
        public System.Nullable<System.DateTime> campaignStartDate {
            get {
                return this.campaignStartDateField;
            }
            set {
                this.campaignStartDateField = value;
                this.RaisePropertyChanged("campaignStartDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignStartDateSpecified {
            get {
                return this.campaignStartDateFieldSpecified;
            }
            set {
                this.campaignStartDateFieldSpecified = value;
                this.RaisePropertyChanged("campaignStartDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<decimal> campaignThreshold {
            get {
                return this.campaignThresholdField;
            }
            set {
                this.campaignThresholdField = value;
                this.RaisePropertyChanged("campaignThreshold");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignThresholdSpecified {
            get {
                return this.campaignThresholdFieldSpecified;
            }
            set {
                this.campaignThresholdFieldSpecified = value;
                this.RaisePropertyChanged("campaignThresholdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string campaignType {
            get {
                return this.campaignTypeField;
            }
            set {
                this.campaignTypeField = value;
                this.RaisePropertyChanged("campaignType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int campaignTypeId {
            get {
                return this.campaignTypeIdField;
            }
            set {
                this.campaignTypeIdField = value;
                this.RaisePropertyChanged("campaignTypeId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignTypeIdSpecified {
            get {
                return this.campaignTypeIdFieldSpecified;
            }
            set {
                this.campaignTypeIdFieldSpecified = value;
                this.RaisePropertyChanged("campaignTypeIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public long cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
                this.RaisePropertyChanged("cardId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cardIdSpecified {
            get {
                return this.cardIdFieldSpecified;
            }
            set {
                this.cardIdFieldSpecified = value;
                this.RaisePropertyChanged("cardIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public string cardNum {
            get {
                return this.cardNumField;
            }
            set {
                this.cardNumField = value;
                this.RaisePropertyChanged("cardNum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public string details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
                this.RaisePropertyChanged("details");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public string deviceSerialCd {
            get {
                return this.deviceSerialCdField;
            }
            set {
                this.deviceSerialCdField = value;
                this.RaisePropertyChanged("deviceSerialCd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public string locationAddress1 {
            get {
                return this.locationAddress1Field;
            }
            set {
                this.locationAddress1Field = value;
                this.RaisePropertyChanged("locationAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public string locationAddress2 {
            get {
                return this.locationAddress2Field;
            }
            set {
                this.locationAddress2Field = value;
                this.RaisePropertyChanged("locationAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string locationCity {
            get {
                return this.locationCityField;
            }
            set {
                this.locationCityField = value;
                this.RaisePropertyChanged("locationCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string locationCountry {
            get {
                return this.locationCountryField;
            }
            set {
                this.locationCountryField = value;
                this.RaisePropertyChanged("locationCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public string locationDescription {
            get {
                return this.locationDescriptionField;
            }
            set {
                this.locationDescriptionField = value;
                this.RaisePropertyChanged("locationDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=21)]
        public System.Nullable<System.DateTime> locationLastUsedDate {
            get {
                return this.locationLastUsedDateField;
            }
            set {
                this.locationLastUsedDateField = value;
                this.RaisePropertyChanged("locationLastUsedDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locationLastUsedDateSpecified {
            get {
                return this.locationLastUsedDateFieldSpecified;
            }
            set {
                this.locationLastUsedDateFieldSpecified = value;
                this.RaisePropertyChanged("locationLastUsedDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public string locationName {
            get {
                return this.locationNameField;
            }
            set {
                this.locationNameField = value;
                this.RaisePropertyChanged("locationName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string locationPostal {
            get {
                return this.locationPostalField;
            }
            set {
                this.locationPostalField = value;
                this.RaisePropertyChanged("locationPostal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public int locationPriority {
            get {
                return this.locationPriorityField;
            }
            set {
                this.locationPriorityField = value;
                this.RaisePropertyChanged("locationPriority");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locationPrioritySpecified {
            get {
                return this.locationPriorityFieldSpecified;
            }
            set {
                this.locationPriorityFieldSpecified = value;
                this.RaisePropertyChanged("locationPrioritySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public string locationProductType {
            get {
                return this.locationProductTypeField;
            }
            set {
                this.locationProductTypeField = value;
                this.RaisePropertyChanged("locationProductType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public int locationProximityMiles {
            get {
                return this.locationProximityMilesField;
            }
            set {
                this.locationProximityMilesField = value;
                this.RaisePropertyChanged("locationProximityMiles");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locationProximityMilesSpecified {
            get {
                return this.locationProximityMilesFieldSpecified;
            }
            set {
                this.locationProximityMilesFieldSpecified = value;
                this.RaisePropertyChanged("locationProximityMilesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=27)]
        public string locationState {
            get {
                return this.locationStateField;
            }
            set {
                this.locationStateField = value;
                this.RaisePropertyChanged("locationState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public int locationUsedCount {
            get {
                return this.locationUsedCountField;
            }
            set {
                this.locationUsedCountField = value;
                this.RaisePropertyChanged("locationUsedCount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locationUsedCountSpecified {
            get {
                return this.locationUsedCountFieldSpecified;
            }
            set {
                this.locationUsedCountFieldSpecified = value;
                this.RaisePropertyChanged("locationUsedCountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=29)]
        public string promoCode {
            get {
                return this.promoCodeField;
            }
            set {
                this.promoCodeField = value;
                this.RaisePropertyChanged("promoCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
                this.RaisePropertyChanged("title");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ps.alvaza.com/xsd")]
    public class PSPromoCampaigns : PSResponse {
        
        private PSPromoCampaign[] promoCampaignsField;
        
        [System.Xml.Serialization.XmlElementAttribute("promoCampaigns", IsNullable=true, Order=0)]
        public PSPromoCampaign[] promoCampaigns {
            get {
                return this.promoCampaignsField;
            }
            set {
                this.promoCampaignsField = value;
                this.RaisePropertyChanged("promoCampaigns");
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getRegions", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class getRegionsRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getRegionsRequest() {
        }
        
        public getRegionsRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="resetPassword", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class resetPasswordRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public resetPasswordRequest() {
        }
        
        public resetPasswordRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getConsumerSettings", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class getConsumerSettingsRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getConsumerSettingsRequest() {
        }
        
        public getConsumerSettingsRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCreditCardKeyed", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class registerAnotherCreditCardKeyedRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=2)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cardNum;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=3)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string securityCode;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=4)]
        public int expMonth;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=5)]
        public int expYear;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=6)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=7)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=8)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=9)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string promoCode;
        
        public registerAnotherCreditCardKeyedRequest() {
        }
        
        public registerAnotherCreditCardKeyedRequest(string username, string password, string cardNum, string securityCode, int expMonth, int expYear, string billingCountry, string billingAddress, string billingPostalCode, string promoCode) {
            this.username = username;
            this.password = password;
            this.cardNum = cardNum;
            this.securityCode = securityCode;
            this.expMonth = expMonth;
            this.expYear = expYear;
            this.billingCountry = billingCountry;
            this.billingAddress = billingAddress;
            this.billingPostalCode = billingPostalCode;
            this.promoCode = promoCode;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCard", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class registerAnotherCardRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=2)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string prepaidCardNum;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=3)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string prepaidSecurityCode;
        
        public registerAnotherCardRequest() {
        }
        
        public registerAnotherCardRequest(string username, string password, string prepaidCardNum, string prepaidSecurityCode) {
            this.username = username;
            this.password = password;
            this.prepaidCardNum = prepaidCardNum;
            this.prepaidSecurityCode = prepaidSecurityCode;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getChargedCards", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class getChargedCardsRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getChargedCardsRequest() {
        }
        
        public getChargedCardsRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getUser", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class getUserRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getUserRequest() {
        }
        
        public getUserRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="retokenize", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class retokenizeRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=2)]
        public long cardId;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=3)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string securityCode;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=4)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string attributes;
        
        public retokenizeRequest() {
        }
        
        public retokenizeRequest(string username, string password, long cardId, string securityCode, string attributes) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.securityCode = securityCode;
            this.attributes = attributes;
        }
    }
}
