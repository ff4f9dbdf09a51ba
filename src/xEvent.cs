/*
 * Holds a piece of event code together with its event type. Init takes the required eventType
 * attribute and uses the node's text as the code. Xml writes the attributes and places the code as
 * the element's content inside CDATA.
 */
using System;

namespace altaTec.XmlConfiguration
{
    public class xEvent : xObject, IObject
    {
        string eventType;
        string code;
        string type = "Event";

        public xEvent()
        {
        }

        public override void Init(System.Xml.XmlNode node)
        {
            base.Init(node);

            eventType = node.Attributes["eventType"].InnerText;
            // InnerText joins all text and CDATA content under the node, so code written as
            // several CDATA sections reads back as one string.
            code = node.InnerText;
        }

        [System.ComponentModel.ReadOnly(true)]
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";

                xml += "type='Event' ";

                xml += base.GetXml();

                // A "]]>" in the code is split over two CDATA sections, which read back as one text.
                xml += "eventType='" + eventType + "'><![CDATA[";

                xml += Common.EscapeCData(code);
                xml += "]]></obj>";

                return xml;
            }
        }
    }
}
