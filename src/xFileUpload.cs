/*
 * Represents a file-upload control in the designer. It adds only a fixed read-only type name to
 * xControl and serialises to a self-closing obj element carrying the base attributes.
 */
using System;
using altaTec.Design;
using System.ComponentModel;
using System.Drawing.Design;


namespace altaTec.XmlConfiguration
{
    public class xFileUpload : xControl, IControl, IObject
    {
                
        private string type = "FileUpload";
        public xFileUpload()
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
                // The type attribute comes first, followed by whatever base.GetXml writes.
                string xml = "<obj ";
                xml += "type='FileUpload' ";
                xml += base.GetXml();
                xml += " />";
                return xml;
            }
        }
    }
}
