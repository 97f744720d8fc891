using System;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using RENRELIO.Business;

namespace RENRELIO
{
    /// <summary>
    /// Conversion of the XML configuration to JSON.
    /// </summary>
    public static class JSon
    {
        /// <summary>
        /// Converts the XML text of the configuration into JSON (the form XMLReadNew reads back
        /// with JsonConvert.DeserializeXmlNode) and writes it to the configuration file,
        /// MainViewModel.FilePath.
        /// </summary>
        public static void XmlToJSON(string xml)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xml);
                string json = JsonConvert.SerializeXmlNode(xmlDocument, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(MainViewModel.Instance.FilePath, json);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
