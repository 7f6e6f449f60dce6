namespace Service.CreditHandler.EPortConnect {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ec2.usatech.com/xsd")]
    public partial class EC2TokenResponse : EC2Response {
        
        private long cardIdField;

        private string cardTypeField;

        private long consumerIdField;

        private string tokenHexField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long cardId {
            get {
                return cardIdField;
            }
            set {
                cardIdField = value;
                RaisePropertyChanged("cardId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cardType {
            get {
                return cardTypeField;
            }
            set {
                cardTypeField = value;
                RaisePropertyChanged("cardType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long consumerId {
            get {
                return consumerIdField;
            }
            set {
                consumerIdField = value;
                RaisePropertyChanged("consumerId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string tokenHex {
            get {
                return tokenHexField;
            }
            set {
                tokenHexField = value;
                RaisePropertyChanged("tokenHex");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishEncrypted", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishEncryptedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public long amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public int cardReaderType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public int decryptedCardDataLen;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string encryptedCardDataHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=8)]
        public string ksnHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=9)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=10)]
        public long replenishCardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=11)]
        public long replenishConsumerId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=12)]
        public string attributes;
        
        public replenishEncryptedRequest() {
        }
        
        public replenishEncryptedRequest(string username, string password, string serialNumber, long tranId, long amount, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, long replenishCardId, long replenishConsumerId, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.cardReaderType = cardReaderType;
            this.decryptedCardDataLen = decryptedCardDataLen;
            this.encryptedCardDataHex = encryptedCardDataHex;
            this.ksnHex = ksnHex;
            this.entryType = entryType;
            this.replenishCardId = replenishCardId;
            this.replenishConsumerId = replenishConsumerId;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishPlain", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishPlainRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public long amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string cardData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public long replenishCardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=8)]
        public long replenishConsumerId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=9)]
        public string attributes;
        
        public replenishPlainRequest() {
        }
        
        public replenishPlainRequest(string username, string password, string serialNumber, long tranId, long amount, string cardData, string entryType, long replenishCardId, long replenishConsumerId, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.cardData = cardData;
            this.entryType = entryType;
            this.replenishCardId = replenishCardId;
            this.replenishConsumerId = replenishConsumerId;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardInfoEncrypted", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardInfoEncryptedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public int cardReaderType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public int decryptedCardDataLen;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string encryptedCardDataHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string ksnHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=8)]
        public string attributes;
        
        public getCardInfoEncryptedRequest() {
        }
        
        public getCardInfoEncryptedRequest(string username, string password, string serialNumber, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.cardReaderType = cardReaderType;
            this.decryptedCardDataLen = decryptedCardDataLen;
            this.encryptedCardDataHex = encryptedCardDataHex;
            this.ksnHex = ksnHex;
            this.entryType = entryType;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="batch", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class batchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public long amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string tranResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string tranDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string attributes;
        
        public batchRequest() {
        }
        
        public batchRequest(string username, string password, string serialNumber, long tranId, long amount, string tranResult, string tranDetails, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.tranResult = tranResult;
            this.tranDetails = tranDetails;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardInfoPlain", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardInfoPlainRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public string cardData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string attributes;
        
        public getCardInfoPlainRequest() {
        }
        
        public getCardInfoPlainRequest(string username, string password, string serialNumber, string cardData, string entryType, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.cardData = cardData;
            this.entryType = entryType;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="tokenizeEncrypted", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class tokenizeEncryptedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public int cardReaderType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public int decryptedCardDataLen;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string encryptedCardDataHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string ksnHex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=8)]
        public string billingPostalCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=9)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=10)]
        public string attributes;
        
        public tokenizeEncryptedRequest() {
        }
        
        public tokenizeEncryptedRequest(string username, string password, string serialNumber, long tranId, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string billingPostalCode, string billingAddress, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.cardReaderType = cardReaderType;
            this.decryptedCardDataLen = decryptedCardDataLen;
            this.encryptedCardDataHex = encryptedCardDataHex;
            this.ksnHex = ksnHex;
            this.billingPostalCode = billingPostalCode;
            this.billingAddress = billingAddress;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="tokenizePlain", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class tokenizePlainRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public string cardNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string expirationDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string securityCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string cardHolder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=8)]
        public string billingPostalCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=9)]
        public string billingAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=10)]
        public string attributes;
        
        public tokenizePlainRequest() {
        }
        
        public tokenizePlainRequest(string username, string password, string serialNumber, long tranId, string cardNumber, string expirationDate, string securityCode, string cardHolder, string billingPostalCode, string billingAddress, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.cardNumber = cardNumber;
            this.expirationDate = expirationDate;
            this.securityCode = securityCode;
            this.cardHolder = cardHolder;
            this.billingPostalCode = billingPostalCode;
            this.billingAddress = billingAddress;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="processUpdates", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class processUpdatesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public int updateStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public int protocolVersion;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string appType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public string appVersion;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string attributes;
        
        public processUpdatesRequest() {
        }
        
        public processUpdatesRequest(string username, string password, string serialNumber, int updateStatus, int protocolVersion, string appType, string appVersion, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.updateStatus = updateStatus;
            this.protocolVersion = protocolVersion;
            this.appType = appType;
            this.appVersion = appVersion;
            this.attributes = attributes;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="replenishCash", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class replenishCashRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public long tranId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public long amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public long replenishCardId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=6)]
        public long replenishConsumerId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=7)]
        public string attributes;
        
        public replenishCashRequest() {
        }
        
        public replenishCashRequest(string username, string password, string serialNumber, long tranId, long amount, long replenishCardId, long replenishConsumerId, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.replenishCardId = replenishCardId;
            this.replenishConsumerId = replenishConsumerId;
            this.attributes = attributes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCardIdPlain", WrapperNamespace="http://ec2.usatech.com", IsWrapped=true)]
    public partial class getCardIdPlainRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=0)]
        public string username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=2)]
        public string serialNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=3)]
        public string cardData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=4)]
        public string entryType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ec2.usatech.com", Order=5)]
        public string attributes;
        
        public getCardIdPlainRequest() {
        }
        
        public getCardIdPlainRequest(string username, string password, string serialNumber, string cardData, string entryType, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.cardData = cardData;
            this.entryType = entryType;
            this.attributes = attributes;
        }
    }
}
