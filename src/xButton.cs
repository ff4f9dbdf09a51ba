/*
 * Describes a button object in the page designer. Init reads its text, click script and optional
 * method, image and data-entity reference from an XML node, and Xml writes them back in the same
 * layout. The data entity is held as an object, resolved by name through Page.CreateObject on load
 * and written back as that object's name.
 */
using System;
using altaTec.Design;
using System.ComponentModel;
using System.Drawing.Design;
using altaTec.XmlConfiguration;

using System.Windows.Forms;
using System.Xml;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Security;
 
namespace altaTec.XmlConfiguration
{
    public class xButton:xObject,IObject
    {
        private string type = "Button";
        private xDataEntity dataEntity;
        private string method=null;
        private string click;
        private string text;
        private string img=null;

        public xButton()
            : base() { }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The text attribute is required; a node without it makes this line throw.
            text = node.Attributes["text"].InnerText;
            // InnerText joins all text below the node, which picks up the script that Xml writes
            // inside the click element's CDATA.
            click = node.InnerText;
            // When these optional attributes are absent, method and img stay null and Xml leaves
            // them out.
            if (node.Attributes["method"] != null)
                method = node.Attributes["method"].InnerText;
            if (node.Attributes["img"] != null)
                img = node.Attributes["img"].InnerText;
            if (node.Attributes["dataEntity"] != null)
                dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
        }
        #region 属性

        [DisplayName("单击事件")]
        public string ClickEvent
        {
            get { return click; }
            set { click = value; }
        }


        public xDataEntity DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }

        public string ImagePath
        {

            get { return img; }
            set { img = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Method
        {
            get { return method; }
            set { method = value; }
        }

        [DisplayName("类型")]
        public string Type
        {
            get { return type; }
        }
        #endregion

        #region IObject 成员
        [Browsable(false)]
        public string Xml
        {
            get
            {
                // The base attributes from GetXml go between the type and the text, and the text
                // is escaped for a single-quoted attribute.
                string xml = "<obj ";
                xml += "type='Button' ";
                xml += base.GetXml();
                xml += "text='" + SecurityElement.Escape(text) + "' ";
                if (img != null)
                    xml += "img='" + img + "' ";
                if(method!=null)
                    xml += "method='" + method + "' ";
                if (dataEntity != null)
                    xml += "dataEntity='" + dataEntity.Name + "' ";
                xml += ">";
                // The click script goes inside CDATA so that markup characters in it survive; a
                // "]]>" in it is split over two sections.
                xml += "<click><![CDATA[" + Common.EscapeCData(click) + "]]></click>";
                xml += "</obj>";
                return xml;
            }
        }

        #endregion
    }
}
