/*
 * An object type with no settings of its own. It uses xObject's Init unchanged, and Xml writes an
 * obj element of type Request followed only by the base attributes.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace altaTec.XmlConfiguration
{
    public class xRequest : xObject,IObject
    {
        string type = "Request";
        public xRequest()
        {
        }
        [ReadOnly(true)]
        public string Type
        {
            get { return type; }

        }
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='Request' ";
                xml += base.GetXml();
                xml += " />";
                return xml;
            }
        }

    }
}
