namespace Service.CreditHandler.EPortConnect {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getCardIdEncrypted", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class getCardIdEncryptedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public int cardReaderType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public int decryptedCardDataLen;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public string encryptedCardDataHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public string ksnHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string entryType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string attributes;

        public getCardIdEncryptedRequest() {
        }

        public getCardIdEncryptedRequest(string username, string password, string serialNumber, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string attributes) {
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "cash", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class cashRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long tranId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public long amount;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public long tranUTCTimeMs;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public int tranUTCOffsetMs;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string tranResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string tranDetails;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 9)]
        public string attributes;

        public cashRequest() {
        }

        public cashRequest(string username, string password, string serialNumber, long tranId, long amount, long tranUTCTimeMs, int tranUTCOffsetMs, string tranResult, string tranDetails, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.tranUTCTimeMs = tranUTCTimeMs;
            this.tranUTCOffsetMs = tranUTCOffsetMs;
            this.tranResult = tranResult;
            this.tranDetails = tranDetails;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "chargePlain", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class chargePlainRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long tranId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public long amount;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public string cardData;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public string entryType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string tranResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string tranDetails;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 9)]
        public string attributes;

        public chargePlainRequest() {
        }

        public chargePlainRequest(string username, string password, string serialNumber, long tranId, long amount, string cardData, string entryType, string tranResult, string tranDetails, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.cardData = cardData;
            this.entryType = entryType;
            this.tranResult = tranResult;
            this.tranDetails = tranDetails;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "authEncrypted", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class authEncryptedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long tranId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public long amount;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public int cardReaderType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public int decryptedCardDataLen;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string encryptedCardDataHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string ksnHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 9)]
        public string entryType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 10)]
        public string attributes;

        public authEncryptedRequest() {
        }

        public authEncryptedRequest(string username, string password, string serialNumber, long tranId, long amount, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string attributes) {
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
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "chargeEncrypted", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class chargeEncryptedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long tranId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public long amount;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public int cardReaderType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public int decryptedCardDataLen;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string encryptedCardDataHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string ksnHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 9)]
        public string entryType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 10)]
        public string tranResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 11)]
        public string tranDetails;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 12)]
        public string attributes;

        public chargeEncryptedRequest() {
        }

        public chargeEncryptedRequest(string username, string password, string serialNumber, long tranId, long amount, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string tranResult, string tranDetails, string attributes) {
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
            this.tranResult = tranResult;
            this.tranDetails = tranDetails;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "uploadFile", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class uploadFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public string fileName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public int fileType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public long fileSize;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] fileContent;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string attributes;

        public uploadFileRequest() {
        }

        public uploadFileRequest(string username, string password, string serialNumber, string fileName, int fileType, long fileSize, byte[] fileContent, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.fileName = fileName;
            this.fileType = fileType;
            this.fileSize = fileSize;
            this.fileContent = fileContent;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "uploadDeviceInfo", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class uploadDeviceInfoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public string attributes;

        public uploadDeviceInfoRequest() {
        }

        public uploadDeviceInfoRequest(string username, string password, string serialNumber, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "untokenize", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class untokenizeRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long cardId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public string tokenHex;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public string attributes;

        public untokenizeRequest() {
        }

        public untokenizeRequest(string username, string password, string serialNumber, long cardId, string tokenHex, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.cardId = cardId;
            this.tokenHex = tokenHex;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "authPlain", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class authPlainRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long tranId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public long amount;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public string cardData;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public string entryType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string attributes;

        public authPlainRequest() {
        }

        public authPlainRequest(string username, string password, string serialNumber, long tranId, long amount, string cardData, string entryType, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.tranId = tranId;
            this.amount = amount;
            this.cardData = cardData;
            this.entryType = entryType;
            this.attributes = attributes;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "retokenize", WrapperNamespace = "http://ec2.usatech.com", IsWrapped = true)]
    public class retokenizeRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 0)]
        public string username;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 2)]
        public string serialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 3)]
        public long cardId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 4)]
        public string securityCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 5)]
        public string cardHolder;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 6)]
        public string billingPostalCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 7)]
        public string billingAddress;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://ec2.usatech.com", Order = 8)]
        public string attributes;

        public retokenizeRequest() {
        }

        public retokenizeRequest(string username, string password, string serialNumber, long cardId, string securityCode, string cardHolder, string billingPostalCode, string billingAddress, string attributes) {
            this.username = username;
            this.password = password;
            this.serialNumber = serialNumber;
            this.cardId = cardId;
            this.securityCode = securityCode;
            this.cardHolder = cardHolder;
            this.billingPostalCode = billingPostalCode;
            this.billingAddress = billingAddress;
            this.attributes = attributes;
        }
    }
}
