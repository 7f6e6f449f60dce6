#pragma warning disable 1591

namespace Service.CreditHandler.ELBENEXCardManagementService {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCreditCardEncrypted", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class registerAnotherCreditCardEncryptedRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string username;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string entryType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        public int cardReaderType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        public int decryptedCardDataLen;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string encryptedCardDataHex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ksnHex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingCountry;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingAddress;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string billingPostalCode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string promoCode;
        
        public registerAnotherCreditCardEncryptedRequest() {
        }
        
        public registerAnotherCreditCardEncryptedRequest(string username, string password, string entryType, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string billingCountry, string billingAddress, string billingPostalCode, string promoCode) {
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
            this.promoCode = promoCode;
        }
    }
}

#pragma warning restore 1591
