/*
 * WCF contracts and a client for a SOAP card-management service. The client wraps its arguments in
 * a request message, sends it over the channel built from the binding and address it was given,
 * and returns the reply's single return member. PSResponse carries the return code and message and
 * raises PropertyChanged when either is set, and PSTokenResponse inherits it for the
 * card-registration calls. The XmlSerializer attributes fix element order, namespaces and
 * nullability, so they must match what the service sends.
 */
namespace Service.CreditHandler.ELBENEXCardManagementService {
    using System.ComponentModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Base of the card-management replies: returnCode 1 means success.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PSTokenResponse))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ps.alvaza.com/xsd")]
    public class PSResponse : INotifyPropertyChanged {

        private int returnCodeField;

        private string returnMessageField;

        /// <summary>
        /// Order makes the serializer write and expect returnCode before returnMessage.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int returnCode {
            get { return this.returnCodeField; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set { this.returnCodeField = value; this.RaisePropertyChanged("returnCode"); }
        }

        /// <summary>
        /// With IsNullable set, a null message is written as an element marked xsi:nil rather than
        /// left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string returnMessage {
            get { return this.returnMessageField; }
            set { this.returnMessageField = value; this.RaisePropertyChanged("returnMessage"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            // The null-conditional call skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ps.alvaza.com/xsd")]
    public class PSTokenResponse : PSResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ps.alvaza.com/xsd")]
    public class PSConsumerSetting {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string settingId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string value { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserResponse", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class getUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PSResponse @return;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="registerAnotherCardResponse", WrapperNamespace="http://ps.alvaza.com", IsWrapped=true)]
    public class registerAnotherCardResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.alvaza.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PSTokenResponse @return;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="createUserWithMobileResponse", WrapperNamespace="http://ps.usatech.com", IsWrapped=true)]
    public class createUserWithMobileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ps.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PSTokenResponse @return;
    }

    /// <summary>
    /// The card-management operations the kiosk calls.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ps.alvaza.com", ConfigurationName="ELBENEXCardManagementService.psPortType")]
    public interface psPortType {

        /// <summary>
        /// Action and ReplyAction set the SOAP action of the request and of the reply, and
        /// SupportFaults lets SOAP faults reach the caller as FaultException.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:getUser", ReplyAction="urn:getUserResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserResponse getUser(getUserRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:registerAnotherCard", ReplyAction="urn:registerAnotherCardResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        registerAnotherCardResponse registerAnotherCard(registerAnotherCardRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:createUserWithMobile", ReplyAction="urn:createUserWithMobileResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createUserWithMobileResponse createUserWithMobile(createUserWithMobileRequest request);
    }

    /// <summary>
    /// ClientBase opens the channel on the first call, and the caller owns the client and must
    /// close or abort it.
    /// </summary>
    public class psPortTypeClient : ClientBase<psPortType> {

        public psPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        /// <summary>
        /// A failure the service reports comes back in returnCode and returnMessage, not as an
        /// exception; transport errors and SOAP faults throw.
        /// </summary>
        public PSResponse getUser(string username, string password) {
            return Channel.getUser(new getUserRequest(username, password)).@return;
        }

        public PSTokenResponse registerAnotherCard(string username, string password, string prepaidCardNum, string prepaidSecurityCode) {
            return Channel.registerAnotherCard(new registerAnotherCardRequest(username, password, prepaidCardNum, prepaidSecurityCode)).@return;
        }

        /// <summary>
        /// The arguments pass unchanged into one request message, in the order its constructor
        /// takes them.
        /// </summary>
        public PSTokenResponse createUserWithMobile(string prepaidCardNum, string prepaidSecurityCode, int preferredCommType, string email, string mobile, int carrierId, string firstname, string lastname, string address1, string city, string state, string postal, string country, string password, string confirmPassword, PSConsumerSetting[] consumerSettings) {
            return Channel.createUserWithMobile(new createUserWithMobileRequest(prepaidCardNum, prepaidSecurityCode, preferredCommType, email, mobile, carrierId, firstname, lastname, address1, city, state, postal, country, password, confirmPassword, consumerSettings)).@return;
        }
    }
}
