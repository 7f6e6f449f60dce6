namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public enum DestinationTypeDataType {
        
        /// <remarks/>
        EMAIL_TO,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum AltPaymentTxnType {
        
        /// <remarks/>
        PAYPAL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum CardOnFileType {
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        M,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum CheckTransactionStatus {
        
        /// <remarks/>
        RequestReceived,
        
        /// <remarks/>
        Processed,
        
        /// <remarks/>
        Returned,
        
        /// <remarks/>
        Voided,
        
        /// <remarks/>
        Refunded,
        
        /// <remarks/>
        Reinitiated,
        
        /// <remarks/>
        Rejected,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum CardDataTypeTrackDataMethod {
        
        /// <remarks/>
        swipe,
        
        /// <remarks/>
        proximity,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum CardTypeType {
        
        /// <remarks/>
        VISA,
        
        /// <remarks/>
        MC,
        
        /// <remarks/>
        DISC,
        
        /// <remarks/>
        AMEX,
        
        /// <remarks/>
        UnionPay,
        
        /// <remarks/>
        GIFTCARD,
        
        /// <remarks/>
        PAYPALECOMMERCE,
    }
}
