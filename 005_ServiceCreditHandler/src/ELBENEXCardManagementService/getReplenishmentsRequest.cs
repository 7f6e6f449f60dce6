#pragma warning disable 1591

namespace Service.CreditHandler.ELBENEXCardManagementService {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReplenishments", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class getReplenishmentsRequest {
        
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
        public long cardId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> startTime;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> endTime;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=5)]
        public int maxRows;
        
        public getReplenishmentsRequest() {
        }
        
        public getReplenishmentsRequest(string username, string password, long cardId, System.Nullable<System.DateTime> startTime, System.Nullable<System.DateTime> endTime, int maxRows) {
            this.username = username;
            this.password = password;
            this.cardId = cardId;
            this.startTime = startTime;
            this.endTime = endTime;
            this.maxRows = maxRows;
        }
    }
}

#pragma warning restore 1591
