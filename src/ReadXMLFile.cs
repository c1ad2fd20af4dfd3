using System.Collections;
using System.Xml;

namespace LMView
{
    /// <summary>Reads the text of elements of an XML document by parent and child element name.</summary>
    public class ReadXMLFile
    {
        private readonly XmlDocument document = new XmlDocument();

        public ReadXMLFile(XmlReader reader)
        {
            document.Load(reader);
        }

        /// <summary>The text of the first child element of the first parent element with these names.</summary>
        public string ReadNodeValue(string parent, string node)
        {
            return document.SelectSingleNode("//" + parent + "/" + node).InnerText;
        }

        /// <summary>The texts of every such child element.</summary>
        public ArrayList ReadNodeValues(string parent, string node)
        {
            ArrayList values = new ArrayList();
            foreach (XmlNode value in document.SelectNodes("//" + parent + "/" + node))
                values.Add(value.InnerText);
            return values;
        }
    }
}
