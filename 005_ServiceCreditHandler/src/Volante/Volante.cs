/*
 * Defines the XML shapes exchanged with the Volante service. A request envelope carries call
 * metadata as attributes and one parameters element, and a response envelope carries an error
 * element for status and a data element for the step's result. Properties marked XmlAttribute
 * serialize as attributes on their parent, and the others as child elements. Single-value
 * arguments therefore go through small wrappers that hold a value or id attribute. Callers fill
 * only the parameter members their call needs and leave the rest null.
 */
namespace Service.CreditHandler.Volante
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Outgoing envelope. Callers set apiName, apiCategory and parameters for each call, and the
    /// constructor supplies the other attributes.
    /// </summary>
    public class request
    {
        [XmlAttribute]
        public string apiVersion { get; set; }
        [XmlAttribute]
        public string apiKey { get; set; }
        [XmlAttribute]
        public string clientId { get; set; }
        [XmlAttribute]
        public string apiName { get; set; }
        [XmlAttribute]
        public string apiCategory { get; set; }
        [XmlAttribute]
        public string locale { get; set; }
        [XmlAttribute]
        public string requestTimestamp { get; set; }
        public requestParameters parameters { get; set; }

        public request()
        {
            // Defaults shared by every call. apiName and apiCategory stay null until the caller
            // sets them.
            this.apiVersion = "1.00";
            this.apiKey = "NOT_USED";
            this.clientId = "POS";
            this.locale = "en-US";
            // A DateTimeOffset built from the local DateTime.Now carries the local offset, so
            // ToUnixTimeSeconds yields UTC epoch seconds whatever the machine's time zone, written
            // as a decimal string.
            this.requestTimestamp = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
        }
    }

    /// <summary>
    /// Holds the arguments of every call, and each call sets only its own members. Login sets user
    /// and password, while the payment call sets session, customerId, tableTransId, transId,
    /// amount, allowOverdraft and closeTable.
    /// </summary>
    public class requestParameters
    {
        public attributeValue user { get; set; }
        public attributeValue password { get; set; }
        public attributeId session { get; set; }
        public attributeValue customerId { get; set; }
        public attributeValue tableTransId { get; set; }
        public attributeValue transId { get; set; }
        public attributeValue amount { get; set; }
        /// <summary>
        /// These two are plain strings rather than wrappers, so only whether the element is present
        /// matters to the caller, which sends an empty string or null.
        /// </summary>
        public string allowOverdraft { get; set; }
        public string closeTable { get; set; }
        public attributeValue scanStr { get; set; }
        public createTableTransaction createTableTransaction { get; set; }
        public tableTrans tableTrans { get; set; }
        public tableTransaction tableTransaction { get; set; }
    }

    public class tableTransaction
    {
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string transId { get; set; }
        [XmlAttribute]
        public string customerId { get; set; }
    }

    public class tableTrans
    {
        [XmlAttribute]
        public string tableTransId { get; set; }
        public tableSeat seat { get; set; }
    }

    public class tableSeat
    {
        [XmlAttribute]
        public string seatNumber { get; set; }
        public seatItem item { get; set; }
        /// <summary>
        /// seatNumber defaults to "1", so an item added through tableTrans goes to seat number 1
        /// unless a caller overrides it.
        /// </summary>
        public tableSeat()
        {
            this.seatNumber = "1";
        }
    }

    public class seatItem
    {
        [XmlAttribute]
        public string menuItemId { get; set; }
        [XmlAttribute]
        public string priceOverride { get; set; }
        [XmlAttribute]
        public string note { get; set; }
    }

    public class createTableTransaction
    {
        [XmlAttribute]
        public string tableType { get; set; }
        [XmlAttribute]
        public string tempTable { get; set; }
        [XmlAttribute]
        public string registerToTerm { get; set; }
        [XmlAttribute]
        public string tableName { get; set; }
        public createTableTransaction()
        {
            this.tableType = "6";
            this.tempTable = "true";
        }
    }

    /// <summary>
    /// Renders one argument as an element with a value attribute, for example user carrying the
    /// login name.
    /// </summary>
    public class attributeValue
    {
        [XmlAttribute]
        public string value { get; set; }
    }

    public class attributeId
    {
        [XmlAttribute]
        public string id { get; set; }
    }

    /// <summary>
    /// Parsed reply. Callers check that error.code is "0" before reading data.
    /// </summary>
    public class response
    {
        [XmlAttribute]
        public string apiVersion { get; set; }
        [XmlAttribute]
        public string apiName { get; set; }
        [XmlAttribute]
        public string apiCategory { get; set; }
        [XmlAttribute]
        public string requestTimestamp { get; set; }
        [XmlAttribute]
        public string sessionId { get; set; }
        public responseError error { get; set; }
        public responseData data { get; set; }
    }

    /// <summary>
    /// The reply's status. A code of "0" means success; ToString is what the caller writes into the
    /// transaction result.
    /// </summary>
    public class responseError
    {
        [XmlAttribute]
        public string code { get; set; }
        [XmlAttribute]
        public string message { get; set; }

        /// <summary>
        /// With code "12" and message "bad login", this yields "Volante error 12: bad login".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Volante error {0}: {1}", code, message);
        }
    }

    /// <summary>
    /// The reply's payload; each call fills the member of its own step.
    /// </summary>
    public class responseData
    {
        public attributeId session { get; set; }
        public attributeValue customerId { get; set; }
        public tableTransaction tableTransaction { get; set; }
        public accountPayment accountPayment { get; set; }
    }

    /// <summary>
    /// Carries the payment's transId, which the caller stores as the transaction's id on success.
    /// </summary>
    public class accountPayment
    {
        public attributeValue transId { get; set; }
    }
}
