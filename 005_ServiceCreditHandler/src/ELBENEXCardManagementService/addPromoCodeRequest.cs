#pragma warning disable 1591

namespace Service.CreditHandler.ELBENEXCardManagementService {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPromoCode", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class addPromoCodeRequest {
        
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
        public string promoCode;
        
        public addPromoCodeRequest() {
        }
        
        public addPromoCodeRequest(string username, string password, string promoCode) {
            this.username = username;
            this.password = password;
            this.promoCode = promoCode;
        }
    }
}

#pragma warning restore 1591
