/*
 * Reply message contracts for the card-payment service, one class per operation and all built the
 * same way. Each is wrapped: WCF expects a body element named by WrapperName in the service
 * namespace, holding a single return element that is read into the @return field as the
 * operation's result type. Each class has a parameterless constructor and one that sets the
 * result. The classes are partial, so another file can add members. Several operations share a
 * result type, so code written for one, such as EC2AuthResponse, serves every reply that carries
 * it.
 */
namespace Service.CreditHandler.EPortConnect {
    // Reply message wrappers of ec2PortType: each carries the operation's result as "return".

    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishEncryptedResponse {
        /// <summary>
        /// Order 0 makes return the first and only member of the wrapper. Its namespace has to
        /// match the wrapper's for the serializer to bind the element to this field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2ReplenishResponse @return;

        public replenishEncryptedResponse() {
        }

        /// <summary>
        /// The @ prefix lets the keyword return serve as the field name, so the element on the wire
        /// is still named return.
        /// </summary>
        public replenishEncryptedResponse(EC2ReplenishResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishPlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishPlainResponse {
        /// <summary>
        /// With IsNullable set, a return element marked xsi:nil is read as null, so code using the
        /// result should allow for a null EC2ReplenishResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2ReplenishResponse @return;

        public replenishPlainResponse() {
        }

        /// <summary>
        /// Carries the same result type as the encrypted and cash replenish replies, so one handler
        /// can read all three.
        /// </summary>
        public replenishPlainResponse(EC2ReplenishResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardInfoEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardInfoEncryptedResponse {
        /// <summary>
        /// Card info has two wrappers, encrypted and plain, over the same EC2CardInfo; the client's
        /// getCardInfoEncrypted returns this field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2CardInfo @return;

        public getCardInfoEncryptedResponse() {
        }

        /// <summary>
        /// Lets a reply be built in code with its result already set.
        /// </summary>
        public getCardInfoEncryptedResponse(EC2CardInfo @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="batchResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class batchResponse {
        /// <summary>
        /// batch replies with the base EC2Response, as do cash, uploadFile, uploadDeviceInfo and
        /// untokenize, so these five carry nothing beyond what EC2Response holds.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2Response @return;

        public batchResponse() {
        }

        public batchResponse(EC2Response @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardInfoPlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardInfoPlainResponse {
        /// <summary>
        /// The plain card-info reply differs from the encrypted one only in its wrapper name; the
        /// body member is the same.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2CardInfo @return;

        public getCardInfoPlainResponse() {
        }

        public getCardInfoPlainResponse(EC2CardInfo @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="tokenizeEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class tokenizeEncryptedResponse {
        /// <summary>
        /// EC2TokenResponse is the result of three wrappers: tokenizeEncrypted, tokenizePlain and
        /// retokenize.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2TokenResponse @return;

        public tokenizeEncryptedResponse() {
        }

        public tokenizeEncryptedResponse(EC2TokenResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="tokenizePlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class tokenizePlainResponse {
        /// <summary>
        /// Only the WrapperName tells this reply apart from tokenizeEncryptedResponse, because both
        /// hold the same result type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2TokenResponse @return;

        public tokenizePlainResponse() {
        }

        public tokenizePlainResponse(EC2TokenResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="processUpdatesResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class processUpdatesResponse {
        /// <summary>
        /// processUpdates is the only reply whose result is EC2ProcessUpdatesResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2ProcessUpdatesResponse @return;

        public processUpdatesResponse() {
        }

        public processUpdatesResponse(EC2ProcessUpdatesResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishCashResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishCashResponse {
        /// <summary>
        /// The cash replenish reply reuses EC2ReplenishResponse, the same result as the card
        /// replenish replies.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2ReplenishResponse @return;

        public replenishCashResponse() {
        }

        public replenishCashResponse(EC2ReplenishResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardIdPlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardIdPlainResponse {
        /// <summary>
        /// EC2CardId comes back from both the plain and the encrypted card-id lookups, and it is a
        /// separate type from EC2CardInfo.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2CardId @return;

        public getCardIdPlainResponse() {
        }

        public getCardIdPlainResponse(EC2CardId @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardIdEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardIdEncryptedResponse {
        /// <summary>
        /// Same body member as getCardIdPlainResponse; only the wrapper element name tells the two
        /// apart.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2CardId @return;

        public getCardIdEncryptedResponse() {
        }

        public getCardIdEncryptedResponse(EC2CardId @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="cashResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class cashResponse {
        /// <summary>
        /// cash replies with the base EC2Response, not an auth or replenish result.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2Response @return;

        public cashResponse() {
        }

        public cashResponse(EC2Response @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="chargePlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class chargePlainResponse {
        /// <summary>
        /// EC2AuthResponse is shared by four replies: chargePlain, chargeEncrypted, authPlain and
        /// authEncrypted. The client's chargePlain returns this field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2AuthResponse @return;

        public chargePlainResponse() {
        }

        public chargePlainResponse(EC2AuthResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="authEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class authEncryptedResponse {
        /// <summary>
        /// The encrypted auth reply has the same shape as the charge replies, so code that reads an
        /// EC2AuthResponse works for it unchanged.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2AuthResponse @return;

        public authEncryptedResponse() {
        }

        public authEncryptedResponse(EC2AuthResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="chargeEncryptedResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class chargeEncryptedResponse {
        /// <summary>
        /// The client's chargeEncrypted hands back this field as it is, so its caller sees exactly
        /// the result the service returned.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2AuthResponse @return;

        public chargeEncryptedResponse() {
        }

        public chargeEncryptedResponse(EC2AuthResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadFileResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class uploadFileResponse {
        /// <summary>
        /// uploadFile, like uploadDeviceInfo below, replies with the base EC2Response.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2Response @return;

        public uploadFileResponse() {
        }

        public uploadFileResponse(EC2Response @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDeviceInfoResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class uploadDeviceInfoResponse {
        /// <summary>
        /// Wrapped under uploadDeviceInfoResponse, in the same namespace as every other reply here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2Response @return;

        public uploadDeviceInfoResponse() {
        }

        public uploadDeviceInfoResponse(EC2Response @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="untokenizeResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class untokenizeResponse {
        /// <summary>
        /// The client's untokenize returns this field as an EC2Response.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2Response @return;

        public untokenizeResponse() {
        }

        public untokenizeResponse(EC2Response @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="authPlainResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class authPlainResponse {
        /// <summary>
        /// The plain auth reply, like the others, has a single body member at Order 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2AuthResponse @return;

        public authPlainResponse() {
        }

        public authPlainResponse(EC2AuthResponse @return) {
            this.@return = @return;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="retokenizeResponse", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class retokenizeResponse {
        /// <summary>
        /// retokenize returns an EC2TokenResponse, the same type as the tokenize replies.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EC2TokenResponse @return;

        public retokenizeResponse() {
        }

        /// <summary>
        /// Every wrapper here has both constructors. A field added to one needs its own
        /// MessageBodyMember with the next Order.
        /// </summary>
        public retokenizeResponse(EC2TokenResponse @return) {
            this.@return = @return;
        }
    }
}
