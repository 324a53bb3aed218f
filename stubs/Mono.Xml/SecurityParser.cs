// Stand-in for Mono's Mono.Xml.SecurityParser: reads an XML text into a System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            root = Convert(document.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        private static SecurityElement Convert(XmlElement element)
        {
            SecurityElement converted = new SecurityElement(element.Name);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                converted.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }
            bool hasChildElements = false;
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    hasChildElements = true;
                    converted.AddChild(Convert((XmlElement)child));
                }
            }
            if (!hasChildElements)
            {
                converted.Text = SecurityElement.Escape(element.InnerText);
            }
            return converted;
        }
    }
}
