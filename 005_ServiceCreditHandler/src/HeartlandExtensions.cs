/*
 * Serializes Heartland Portico request and response objects into XML strings, with no XML
 * declaration, using XmlSerializer. All three methods follow the same pattern and share one
 * logger. A serialization failure is logged and not rethrown, so callers always get a string back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using NLog;
using Service.CreditHandler.HeartlandPortico;

namespace Service.CreditHandler
{
    public static class HeartlandExtensions
    {
        /// <summary>
        /// One logger shared by all three methods for reporting serialization failures.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static string ToXml(this PosResponse response)
        {
            // Declared outside the try so the return below still runs after a serialization
            // exception.
            StringWriter textWriter = new StringWriter();
            try
            {
                var x = new XmlSerializer(typeof(PosResponse));
                // Disposing the XmlWriter flushes its buffered output into textWriter, so ToString
                // must come after this block ends.
                using (var writer = System.Xml.XmlWriter.Create(textWriter, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    x.Serialize(writer, response);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while attempting to save Heartland Portico Response to xml");
            }

            // After an exception this returns whatever had reached textWriter, which may be empty
            // or a partial fragment, and the caller sees no exception.
            return textWriter.ToString();
        }

        /// <summary>
        /// Same serialize-and-log pattern as above, for a single version-1.0 transaction request.
        /// </summary>
        public static string ToXml(this PosRequestVer10Transaction request)
        {
            StringWriter textWriter = new StringWriter();
            try
            {
                var x = new XmlSerializer(typeof(PosRequestVer10Transaction));
                using (var writer = System.Xml.XmlWriter.Create(textWriter, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    x.Serialize(writer, request);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while attempting to save Heartland Portico Response to xml");
            }

            return textWriter.ToString();
        }

        /// <summary>
        /// Same pattern, applied to the whole PosRequest object.
        /// </summary>
        public static string ToXml(this PosRequest request)
        {
            StringWriter textWriter = new StringWriter();
            try
            {
                var x = new XmlSerializer(typeof(PosRequest));
                using (var writer = System.Xml.XmlWriter.Create(textWriter, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    x.Serialize(writer, request);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while attempting to save Heartland Portico Response to xml");
            }

            return textWriter.ToString();
        }
    }
}
