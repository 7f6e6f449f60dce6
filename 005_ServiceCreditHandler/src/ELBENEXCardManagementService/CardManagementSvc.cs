namespace Service.CreditHandler.ELBENEXCardManagementService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="verifyUser", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class verifyUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string passcode;
        
        public verifyUserRequest() {
        }
        
        public verifyUserRequest(string username, string password, string passcode) {
            this.username = username;
            this.password = password;
            this.passcode = passcode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLocationsByLocation", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getLocationsByLocationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public float maxProximityMiles;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public bool discountsOnly;
        
        public getLocationsByLocationRequest() {
        }
        
        public getLocationsByLocationRequest(string username, string password, string postal, string country, float maxProximityMiles, bool discountsOnly) {
            this.username = username;
            this.password = password;
            this.postal = postal;
            this.country = country;
            this.maxProximityMiles = maxProximityMiles;
            this.discountsOnly = discountsOnly;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLocationsByUsage", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getLocationsByUsageRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getLocationsByUsageRequest() {
        }
        
        public getLocationsByUsageRequest(string username, string password) {
            this.username = username;
            this.password = password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCardKeyed", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class registerAnotherCardKeyedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cardNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string securityCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public int expMonth;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public int expYear;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        public registerAnotherCardKeyedRequest() {
        }
        
        public registerAnotherCardKeyedRequest(string username, string password, string cardNum, string securityCode, int expMonth, int expYear, string billingCountry, string billingAddress, string billingPostalCode) {
            this.username = username;
            this.password = password;
            this.cardNum = cardNum;
            this.securityCode = securityCode;
            this.expMonth = expMonth;
            this.expYear = expYear;
            this.billingCountry = billingCountry;
            this.billingAddress = billingAddress;
            this.billingPostalCode = billingPostalCode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrepaidActivities", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getPrepaidActivitiesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public long cardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> startTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> endTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public int maxRows;
        
        public getPrepaidActivitiesRequest() {
        }
        
        public getPrepaidActivitiesRequest(string username, string password, long cardId, System.Nullable<System.DateTime> startTime, System.Nullable<System.DateTime> endTime, int maxRows) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.startTime = startTime;
            this.endTime = endTime;
            this.maxRows = maxRows;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReplenishInfo", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getReplenishInfoRequest {
        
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
        
        public getReplenishInfoRequest() {
        }
        
        public getReplenishInfoRequest(string username, string password, long cardId, long replenishId) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.replenishId = replenishId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createUserKeyed", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class createUserKeyedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cardNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string securityCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        public int expMonth;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        public int expYear;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        public int preferredCommType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mobile;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        public int carrierId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=11)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=12)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=13)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=14)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=15)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=16)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=17)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=18)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=19)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string confirmPassword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=20)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public PSConsumerSetting[] consumerSettings;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=21)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string promoCode;
        
        public createUserKeyedRequest() {
        }
        
        public createUserKeyedRequest(string cardNum, string securityCode, int expMonth, int expYear, string billingCountry, string billingAddress, string billingPostalCode, int preferredCommType, string email, string mobile, int carrierId, string firstname, string lastname, string address1, string city, string state, string postal, string country, string password, string confirmPassword, PSConsumerSetting[] consumerSettings, string promoCode) {
            this.cardNum = cardNum;
            this.securityCode = securityCode;
            this.expMonth = expMonth;
            this.expYear = expYear;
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateUserWithMobile", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class updateUserWithMobileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string oldUsername;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        public int preferredCommType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mobile;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public int carrierId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=11)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=12)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=13)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public PSConsumerSetting[] consumerSettings;
        
        public updateUserWithMobileRequest() {
        }
        
        public updateUserWithMobileRequest(string oldUsername, int preferredCommType, string email, string mobile, int carrierId, string password, string firstname, string lastname, string address1, string city, string state, string postal, string country, PSConsumerSetting[] consumerSettings) {
            this.oldUsername = oldUsername;
            this.preferredCommType = preferredCommType;
            this.email = email;
            this.mobile = mobile;
            this.carrierId = carrierId;
            this.password = password;
            this.firstname = firstname;
            this.lastname = lastname;
            this.address1 = address1;
            this.city = city;
            this.state = state;
            this.postal = postal;
            this.country = country;
            this.consumerSettings = consumerSettings;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestReplenish", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class requestReplenishRequest {
        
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
        
        public requestReplenishRequest() {
        }
        
        public requestReplenishRequest(string username, string password, long cardId, long replenishId, System.Nullable<decimal> amount) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.replenishId = replenishId;
            this.amount = amount;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateUser", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class updateUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string oldUsername;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public PSConsumerSetting[] consumerSettings;
        
        public updateUserRequest() {
        }
        
        public updateUserRequest(string oldUsername, string username, string password, string firstname, string lastname, string address1, string city, string state, string postal, string country, PSConsumerSetting[] consumerSettings) {
            this.oldUsername = oldUsername;
            this.username = username;
            this.password = password;
            this.firstname = firstname;
            this.lastname = lastname;
            this.address1 = address1;
            this.city = city;
            this.state = state;
            this.postal = postal;
            this.country = country;
            this.consumerSettings = consumerSettings;
        }
    }
}
