/*
 * Represents a calendar control in the designer. It adds only a fixed, read-only type name to the
 * shared xControl behaviour and serialises to a self-closing obj element.
 */
using System;
using altaTec.Design;
using System.ComponentModel;
using System.Drawing.Design;

using System.Windows.Forms;
using System.Xml;
using System.ComponentModel.Design;



namespace altaTec.XmlConfiguration
{
    public class xCalendar : xControl, IControl, IObject
    {
        private string type = "Calendar";
        public xCalendar()
            : base() { }
        #region IControl 成员
       
          [ReadOnly(true)]
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }

        

        #endregion

        [Browsable(false)]
        public string Xml
        {
            get
            {
                // Nothing beyond the type and the base attributes is written, so the element has
                // no content.
                string xml = "<obj ";
                xml += "type='Calendar' ";
                xml += base.GetXml();
                xml += " />";
                return xml;
            }
        }
    }
}
