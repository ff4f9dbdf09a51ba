/*
 * Represents a tab set with width, height and an ordered list of tabs, each pairing a title with a
 * content object. Init turns each direct items child element into one tab and resolves its item
 * name through Page.CreateObject. Unlike the flat objects, Xml writes the tabs as nested items
 * elements inside an open obj element. DependObjects lists the tab contents' names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Security;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 选项卡
    /// </summary>
    public class xTabs : xObject,IObject
    {
        public xTabs()
        {
            // The list exists from construction, so Init appends to it and DependObjects and Xml
            // work on a new object.
            items = new List<xTabsItem>();
        }
        //属性----------------------------------------
        //对象xml属性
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
        //选项卡内容
        private IList<xTabsItem> items = null;

        public override void Init(XmlNode node)
        {
            base.Init(node);
            width = node.Attributes["width"].InnerText;
            height = node.Attributes["height"].InnerText;
            // Only direct children named items become tabs, in document order.
            XmlNodeList itemsNodeList = node.SelectNodes("items");
            int n = itemsNodeList.Count;
            xTabsItem tabsItem = null;
            for (int i = 0; i < n; i++)
            {
                tabsItem = new xTabsItem();
                // Each tab element needs both title and item attributes.
                tabsItem.Title = itemsNodeList[i].Attributes["title"].InnerText;
                tabsItem.Item = Page.CreateObject(itemsNodeList[i].Attributes["item"].InnerText);
                items.Add(tabsItem);
            }
        }
        /// <summary>
        /// 面板项
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                return GetItemsName();
            }
        }
        //控件类型
        private string type = "Tabs";
        /// <summary>
        /// 控件类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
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
                xml += "type='Tabs' ";
                xml += GetXml();
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                xml += ">";
                for (int i = 0, n = items.Count; i < n; i++)
                {
                    // Titles are escaped and item names written as stored; this layout is the one
                    // Init reads back.
                    xml += "<items title='" + SecurityElement.Escape(items[i].Title) + "' item='" + items[i].Item.Name + "' />";
                }

                xml += "</obj>";
                return xml;
            }
        }
        /// <summary>
        /// 获得选项卡内容对象名称，用逗号分隔
        /// </summary>
        private string GetItemsName()
        {
            // Each name is written with a leading comma, and the first comma is cut off, so names
            // a and b give "a,b" and no tabs give "".
            string xml = "";
            for (int i = 0, n = items.Count; i < n; i++)
            {
                xml += "," + items[i].Item.Name;
            }
            if (xml.Length > 0)
                xml = xml.Substring(1);
            return xml;
        }
    }
}
