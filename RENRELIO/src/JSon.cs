using System.Xml;
using Newtonsoft.Json;

namespace RENRELIO
{
    /// <summary>
    /// Conversion of the XML configuration to JSON.
    /// </summary>
    public static class JSon
    {
        /// <summary>
        /// Converts the XML text of the configuration into JSON, the form XMLReadNew reads back
        /// with JsonConvert.DeserializeXmlNode.
        /// </summary>
        public static string XmlToJSON(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            return JsonConvert.SerializeXmlNode(xmlDocument, Newtonsoft.Json.Formatting.Indented);
        }
    }
}
