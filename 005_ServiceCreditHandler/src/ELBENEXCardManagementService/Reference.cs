namespace Service.CreditHandler.ELBENEXCardManagementService {
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setupReplenish", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class setupReplenishRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public long cardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string replenishCardNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public int replenishExpMonth;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public int replenishExpYear;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string replenishSecurityCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=11)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=12)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=13)]
        public int replenishType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=14)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> threshhold;
        
        public setupReplenishRequest() {
        }
        
        public setupReplenishRequest(string username, string password, long cardId, string replenishCardNum, int replenishExpMonth, int replenishExpYear, string replenishSecurityCode, string address1, string city, string state, string postal, string country, System.Nullable<decimal> amount, int replenishType, System.Nullable<decimal> threshhold) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.replenishCardNum = replenishCardNum;
            this.replenishExpMonth = replenishExpMonth;
            this.replenishExpYear = replenishExpYear;
            this.replenishSecurityCode = replenishSecurityCode;
            this.address1 = address1;
            this.city = city;
            this.state = state;
            this.postal = postal;
            this.country = country;
            this.amount = amount;
            this.replenishType = replenishType;
            this.threshhold = threshhold;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPromoCampaigns", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getPromoCampaignsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getPromoCampaignsRequest() {
        }
        
        public getPromoCampaignsRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateConsumerSettings", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class updateConsumerSettingsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public Service.CreditHandler.ELBENEXCardManagementService.PSConsumerSetting[] consumerSettings;
        
        public updateConsumerSettingsRequest() {
        }
        
        public updateConsumerSettingsRequest(string username, string password, Service.CreditHandler.ELBENEXCardManagementService.PSConsumerSetting[] consumerSettings) {
            this.username = username;
            this.password = password;
            this.consumerSettings = consumerSettings;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCardEncrypted", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class registerAnotherCardEncryptedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        public int cardReaderType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public int decryptedCardDataLen;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string encryptedCardDataHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ksnHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        public registerAnotherCardEncryptedRequest() {
        }
        
        public registerAnotherCardEncryptedRequest(string username, string password, string entryType, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string billingCountry, string billingAddress, string billingPostalCode) {
            this.username = username;
            this.password = password;
            this.entryType = entryType;
            this.cardReaderType = cardReaderType;
            this.decryptedCardDataLen = decryptedCardDataLen;
            this.encryptedCardDataHex = encryptedCardDataHex;
            this.ksnHex = ksnHex;
            this.billingCountry = billingCountry;
            this.billingAddress = billingAddress;
            this.billingPostalCode = billingPostalCode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAuthHolds", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getAuthHoldsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public long cardId;
        
        public getAuthHoldsRequest() {
        }
        
        public getAuthHoldsRequest(string username, string password, long cardId) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPostalInfo", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getPostalInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postalCd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string countryCd;
        
        public getPostalInfoRequest() {
        }
        
        public getPostalInfoRequest(string postalCd, string countryCd) {
            this.postalCd = postalCd;
            this.countryCd = countryCd;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createUserEncrypted", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class createUserEncryptedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        public int cardReaderType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public int decryptedCardDataLen;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string encryptedCardDataHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ksnHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        public int preferredCommType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mobile;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=11)]
        public int carrierId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=12)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=13)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=14)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=15)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=16)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=17)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=18)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=19)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=20)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string confirmPassword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=21)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public Service.CreditHandler.ELBENEXCardManagementService.PSConsumerSetting[] consumerSettings;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=22)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string promoCode;
        
        public createUserEncryptedRequest() {
        }
        
        public createUserEncryptedRequest(string entryType, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string billingCountry, string billingAddress, string billingPostalCode, int preferredCommType, string email, string mobile, int carrierId, string firstname, string lastname, string address1, string city, string state, string postal, string country, string password, string confirmPassword, Service.CreditHandler.ELBENEXCardManagementService.PSConsumerSetting[] consumerSettings, string promoCode) {
            this.entryType = entryType;
            this.cardReaderType = cardReaderType;
            this.decryptedCardDataLen = decryptedCardDataLen;
            this.encryptedCardDataHex = encryptedCardDataHex;
            this.ksnHex = ksnHex;
            this.billingCountry = billingCountry;
            this.billingAddress = billingAddress;
            this.billingPostalCode = billingPostalCode;
            this.preferredCommType = preferredCommType;
            this.email = email;
            this.mobile = mobile;
            this.carrierId = carrierId;
            this.firstname = firstname;
            this.lastname = lastname;
            this.address1 = address1;
            this.city = city;
            this.state = state;
            this.postal = postal;
            this.country = country;
            this.password = password;
            this.confirmPassword = confirmPassword;
            this.consumerSettings = consumerSettings;
            this.promoCode = promoCode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateReplenish", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class updateReplenishRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public long cardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        public long replenishId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public int replenishType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> threshhold;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        public int replenCount;
        
        public updateReplenishRequest() {
        }
        
        public updateReplenishRequest(string username, string password, long cardId, long replenishId, System.Nullable<decimal> amount, int replenishType, System.Nullable<decimal> threshhold, int replenCount) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.replenishId = replenishId;
            this.amount = amount;
            this.replenishType = replenishType;
            this.threshhold = threshhold;
            this.replenCount = replenCount;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="changePassword", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class changePasswordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string newPassword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string newPasswordConfirm;
        
        public changePasswordRequest() {
        }
        
        public changePasswordRequest(string username, string password, string newPassword, string newPasswordConfirm) {
            this.username = username;
            this.password = password;
            this.newPassword = newPassword;
            this.newPasswordConfirm = newPasswordConfirm;
        }
    }
}
