/*
 * Extension helpers for the ELBENEX integration. They cover choosing a transaction id, parsing
 * newline-separated attribute text, XML round-trips of card tokens and EPort Connect responses,
 * and converting between cent amounts and decimal currency. The serializers share one pattern:
 * XmlSerializer writes into a StringWriter without an XML declaration, and any failure is logged
 * and not rethrown. ToELBENEXCardToken reads back the format that ToXml(ELBENEXCardToken) writes.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Service.CreditHandler.EPortConnect;

namespace Service.CreditHandler
{
    public static class ELBENEXExtensions
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Uses the numeric TransactionId when one is present, otherwise GenerateTimestamp. An
        /// empty id is filled with the timestamp text, so later calls on the same transaction
        /// return the same number. A non-numeric id is logged and left unchanged, and that call
        /// returns the timestamp.
        /// </summary>
        public static long GetELBENEXTransactionID(this TransactionData transaction)
        {
            long elbenexTransactionID = transaction.GenerateTimestamp();

            if (!string.IsNullOrEmpty(transaction.TransactionId))
            {
                // A failed TryParse leaves elbenexTransactionID as the timestamp.
                long parsedTransactionID;
                if (!long.TryParse(transaction.TransactionId, out parsedTransactionID))
                    logger.Error("GetELBENEXTransactionID: Failure to read populated transactionId:" + transaction.TransactionId + " - defaulting to current Timestamp");
                else
                    elbenexTransactionID = parsedTransactionID;
            }
            else
            {
                transaction.TransactionId = elbenexTransactionID.ToString();
            }

            return elbenexTransactionID;
        }

        /// <summary>
        /// Splits on '\n', then splits each line on '=', keeping only lines with exactly one '='.
        /// Example: "a=1\nb=2\nc\nd=e=f" yields {a:"1", b:"2"}. A repeated key makes ToDictionary
        /// throw ArgumentException, and "\r\n" input leaves '\r' at the end of each value.
        /// </summary>
        public static Dictionary<string, string> ELBENEXAttributesToDictionary(this string attributes)
        {
            return attributes
                .Split(Convert.ToChar('\n'))
                .Select(x => x.Split('='))
                .Where(x => x.Length == 2)
                .ToDictionary(x => x.First(), v => v.Last());
        }

        /// <summary>
        /// Returns null when deserialization fails. That includes a null tokenData, since
        /// StringReader rejects null before the serializer runs.
        /// </summary>
        public static ELBENEXCardToken ToELBENEXCardToken(this string tokenData)
        {
            ELBENEXCardToken token = null;

            try
            {

                XmlSerializer serializer = new XmlSerializer(typeof(ELBENEXCardToken));
                using (XmlReader reader = XmlReader.Create(new StringReader(tokenData)))
                {
                    token = (ELBENEXCardToken)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to Load ELBENEXCardToken from string");
            }

            return token;
        }

        /// <summary>
        /// On failure this returns whatever text was written before the exception, which can be an
        /// empty string; it does not throw. The other ToXml overloads behave the same way.
        /// </summary>
        public static string ToXml(this EC2AuthResponse response)
        {
            var stringBuilder = new StringWriter();

            try
            {
                var serializer = new XmlSerializer(typeof(EC2AuthResponse));

                using (var writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, response);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save ELBENEX Eport Connect response to XML");
            }

            return stringBuilder.ToString();
        }

        public static string ToXml(this EC2Response response)
        {
            var stringBuilder = new StringWriter();

            try
            {
                var serializer = new XmlSerializer(typeof(EC2Response));

                using (var writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, response);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save ELBENEX Eport Connect response to XML");
            }

            return stringBuilder.ToString();
        }

        public static string ToXml(this EC2TokenResponse response)
        {
            var stringBuilder = new StringWriter();

            try
            {
                var serializer = new XmlSerializer(typeof(EC2TokenResponse));

                using (var writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, response);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save ELBENEX Eport Connect response to XML");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The element layout written here is what ToELBENEXCardToken expects to read back.
        /// </summary>
        public static string ToXml(this ELBENEXCardToken cardToken)
        {
            var stringBuilder = new StringWriter();

            try
            {
                var serializer = new XmlSerializer(typeof(ELBENEXCardToken));

                using (var writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, cardToken);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save ELBENEX Card Token Data to XML");
            }

            return stringBuilder.ToString();
        }

        public static string ToXml(this EC2CardInfo response)
        {
            var stringBuilder = new StringWriter();

            try
            {
                var serializer = new XmlSerializer(typeof(EC2CardInfo));

                using (var writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, response);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save ELBENEX Eport Connect response to XML");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Shifts the value of the given long (representing a integer currency) to a human-readable decimal number format (pennies to Dollars/Euros/Yen/etc)
        /// </summary>
        /// <param name="value">Currency Value represented les less precision than an integer (Pennies to Dollars)</param>
        public static decimal ToCurrency(this long value)
        {
            // Division is done in decimal so no cents are lost: 1234 becomes 12.34, and -5 becomes
            // -0.05.
            return (decimal)value / 100;
        }

        /// <summary>
        /// Shifts the given human readable decimal number formated currency to an integer (Expands precision from  Dollars/Euros/Yen/etc to Pennies)
        /// </summary>
        public static long ToIntegerCurrency(this decimal value)
        {
            // Midpoints round away from zero: 12.345 gives 1234.5 and then 1235, and -0.005 gives
            // -1. The result passes through int, so values beyond int's range throw
            // OverflowException before widening to long.
            return (int)Math.Round(100 * value, MidpointRounding.AwayFromZero);
        }

        public static ELBENEXReturnCodeType ToELBENEXReturnCodeType(this int returnCode)
        {
            // A plain enum cast, so any int is accepted, including codes with no named
            // ELBENEXReturnCodeType member.
            return (ELBENEXReturnCodeType)returnCode;
        }
    }
}
