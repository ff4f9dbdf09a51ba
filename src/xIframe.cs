/*
 * Represents an iframe object with width, height and an auto-resize flag. Init reads the base
 * attributes and then the three attributes, each of which is required. Xml writes them back after
 * the base attributes. The flag is kept as text so it round-trips verbatim.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 框架
    /// </summary>
    public class xIframe : xObject,IObject
    {
        //自动重设框架大小
        private string autoResize;
        //宽度
        private string width;
        //高度
        private string height;
        //控件类型
        private string type = "Iframe";
        public xIframe() { }
        
        //初始化
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // A missing autoResize, width or height attribute makes Init throw
            // NullReferenceException.
            this.autoResize = node.Attributes["autoResize"].InnerText;
            this.width = node.Attributes["width"].InnerText;
            this.height = node.Attributes["height"].InnerText;
        }
        
        /// <summary>
        /// 获得或设置自动重设框架大小
        /// </summary>
        [Browsable(false)]
        public bool AutoResize
        {
            // Only the exact text "true" reads as true; the setter always stores lower-case "true"
            // or "false".
            get { return this.autoResize == "true"; }
            set { this.autoResize = value?"true":"false"; }
        }
        /// <summary>
        /// 获得控件类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return this.type; }
        }
        /// <summary>
        /// 获得或设置宽度
        /// </summary>
        [Category("布局"),DisplayName("宽度")]
        public string Width
        {
            get { return this.width; }
            set { this.width = value;}
        }
        /// <summary>
        /// 获得或设置高度
        /// </summary>
        [Category("布局"),DisplayName("高度")]
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        /// <summary>
        /// 获得Xml文件
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='Iframe' ";
                xml += GetXml();
                xml += "width='" + this.width + "' ";
                xml += "height='" + this.height + "' ";
                // The flag is written as stored, so a value read from the node and never set
                // through AutoResize keeps its original spelling.
                xml += "autoResize='" + this.autoResize + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
}
