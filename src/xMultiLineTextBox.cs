/*
 * A multi-line text box control with no settings of its own. It uses the inherited Init, and Xml
 * writes an obj element of type MultiLineTextBox followed only by the attributes from
 * xControl.GetXml.
 */
using System;
using System.Xml;
using System.ComponentModel;
namespace altaTec.XmlConfiguration
{
    public class xMultiLineTextBox : xControl,IControl,IObject
    {
        string type = "MultiLineTextBox";
        public xMultiLineTextBox()
        {
        }
        [ReadOnly(true), 
        DisplayName("控件类型")]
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
                xml += "type='MultiLineTextBox' ";
                xml += base.GetXml();
                xml += " />";
                return xml;
            }
        }
    }
}
