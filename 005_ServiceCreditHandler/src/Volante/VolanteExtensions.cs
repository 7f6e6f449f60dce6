using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NLog;
using Service.CreditHandler.Volante;

namespace Service.CreditHandler.Helpers
{
    /// <summary>
    /// XML text of the Volante envelopes: requests without declaration or namespaces, and replies
    /// read back into a response (null when the text is not a response).
    /// </summary>
    public static class VolanteExtensions
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static string ToXml(this request request)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            var textWriter = new StringWriter();
            using (var writer = XmlWriter.Create(textWriter, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(request)).Serialize(writer, request, namespaces);
            }
            return textWriter.ToString();
        }

        public static response FromXml(this string xml)
        {
            try
            {
                using (var reader = new StringReader(xml))
                {
                    return (response)new XmlSerializer(typeof(response)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Volante - unable to read the response: " + xml);
                return null;
            }
        }
    }
}
