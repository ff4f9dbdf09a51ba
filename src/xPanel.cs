/*
 * Represents a panel with width, height, title and a single child object. Init reads the base
 * attributes and these four attributes, all required, resolving the item name through
 * Page.CreateObject. DependObjects reports only the child's name, and Xml writes the child back by
 * name.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Security;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 面板
    /// </summary>
    public class xPanel : xObject,IObject
    {
        private string width;
        /// <summary>
        /// 面板宽度
        /// </summary>
        [DisplayName("宽度")]
        public string Width
        {
            get { return width; }
            set { width = value; }
        }
        private string height;
        /// <summary>
        /// 面板高度
        /// </summary>
        [DisplayName("高度")]
        public string Height
        {
            get { return height; }
            set { height = value; }
        }
        //对象xml属性
        private IObject item;

        /// <summary>
        /// 面板内容
        /// </summary>
        [Browsable(false)]
        public IObject Item
        {
            get { return item; }
            set { item = value; }
        }
        private string title;
        /// <summary>
        /// 面板标题
        /// </summary>
        [DisplayName("标题")]
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        //控件类型
        private string type = "Panel";
        /// <summary>
        /// 获得控件类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }

        public xPanel()
        {
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            height = node.Attributes["height"].InnerText;
            width = node.Attributes["width"].InnerText;
            title = node.Attributes["title"].InnerText;
            // The child is looked up by its name in the item attribute, and its name is what
            // DependObjects and Xml write back.
            item = Page.CreateObject(node.Attributes["item"].InnerText);
        }
        public override string DependObjects
        {
            get
            {
                // A panel depends on exactly one object, its child item.
                return item.Name;
            }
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
                xml += "type='Panel' ";
                xml += GetXml();
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                // Only the title is escaped; width, height and the item name are written as
                // stored.
                xml += "title='" + SecurityElement.Escape(title) + "' ";

                //子项
                xml += "item='" + item.Name + "' ";

                xml += "/>";
                return xml;
            }
        }
    }
}
