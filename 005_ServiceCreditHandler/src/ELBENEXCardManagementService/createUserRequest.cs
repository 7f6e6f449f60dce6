#pragma warning disable 1591

namespace Service.CreditHandler.ELBENEXCardManagementService {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createUser", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class createUserRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string prepaidCardNum;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string prepaidSecurityCode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstname;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastname;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postal;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string country;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=11)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string confirmPassword;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=12)]
        [System.Xml.Serialization.XmlElementAttribute("consumerSettings", IsNullable=true)]
        public PSConsumerSetting[] consumerSettings;
        
        public createUserRequest() {
        }
        
        public createUserRequest(string prepaidCardNum, string prepaidSecurityCode, string username, string firstname, string lastname, string address1, string city, string state, string postal, string country, string password, string confirmPassword, PSConsumerSetting[] consumerSettings) {
            this.prepaidCardNum = prepaidCardNum;
            this.prepaidSecurityCode = prepaidSecurityCode;
            this.username = username;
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
        }
    }
}

#pragma warning restore 1591
