/*
 * Represents a window with width, height, title, a content item, an optional toolbar and an
 * optional list of bottom buttons. Init reads the base attributes and the required width, height,
 * title and item attributes. The toolbar name and the comma-separated button names are resolved
 * through Page.CreateObject when those attributes exist. Xml and DependObjects write each object
 * back by name and leave out the toolbar and buttons when there are none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Security;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 窗口
    /// </summary>
    public class xWindow : xObject,IObject
    {
        public xWindow()
        {
            // The list exists from construction, so the checks on buttons.Count hold even when
            // Init found no buttons attribute.
            buttons = new List<IObject>();
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // Height, width, title and item are required, and a missing one makes Init throw
            // NullReferenceException.
            height = node.Attributes["height"].InnerText;
            width = node.Attributes["width"].InnerText;
            title = node.Attributes["title"].InnerText;
            if (node.Attributes["toolbar"] != null)
            {
                // The cast throws InvalidCastException when the named object is not an xToolbar;
                // without the attribute the toolbar stays null.
                toolbar = (xToolbar)Page.CreateObject(node.Attributes["toolbar"].InnerText);
            }
            item = Page.CreateObject(node.Attributes["item"].InnerText);
            if (node.Attributes["buttons"] != null)
            {
                string buttonsId = node.Attributes["buttons"].InnerText;
                // An empty buttons attribute leaves the list empty; names are split on commas
                // without trimming.
                if (buttonsId != "")
                {
                    string[] buttons = buttonsId.Split(',');
                    int n = buttons.Length;
                    for (int i = 0; i < n; i++)
                    {
                        this.buttons.Add(Page.CreateObject(buttons[i]));
                    }
                }
            }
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
        //对象xml属性
        private IObject item;
        /// <summary>
        /// 窗口内容
        /// </summary>
        [Browsable(false)]
        public IObject Item
        {
            get { return item; }
            set { item = value; }
        }
        private xToolbar toolbar = null;
        /// <summary>
        /// 工具条
        /// </summary>
        public xToolbar ToolBar
        {
            get { return toolbar; }
            set { toolbar = value; }
        }
        //底部按钮列表
        private IList<IObject> buttons = null;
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
        private string type = "Window";
        /// <summary>
        /// 获得控件类型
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
                xml += "type='Window' ";
                xml += GetXml();
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                // Only the title is escaped; the other values are written as stored.
                xml += "title='" + SecurityElement.Escape(title) + "' ";
                // Buttons are written only when there are any.
                if (buttons.Count > 0)
                    xml += "buttons='" + this.GetButtonsName() + "' ";
                //子项
                xml += "item='" + item.Name + "' ";
                // The toolbar attribute is written only when a toolbar is set, matching Init,
                // which treats it as optional.
                if (toolbar != null)
                    xml += "toolbar='" + toolbar.Name + "' ";
                xml += "/>";
                return xml;
            }
        }

        /// <summary>
        /// 获得对象依赖
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // The dependency order is item, then buttons (when there are any), then the
                // toolbar.
                string xml = this.item.Name;
                if (buttons.Count > 0)
                    xml += "," + this.GetButtonsName();
                if (toolbar != null)
                    xml += "," + this.toolbar.Name;
                return xml;
            }
        }
        /// <summary>
        /// 得到此窗口底部按钮列表的Name，用逗号分隔
        /// </summary>
        private string GetButtonsName()
        {
            // Buttons b1 and b2 give ",b1,b2", which becomes "b1,b2" after cutting the first
            // comma; no buttons gives "".
            string xml = "";
            for (int i = 0, n = buttons.Count; i < n; i++)
            {
                xml += "," + buttons[i].Name;
            }
            if (xml.Length > 0)
                xml = xml.Substring(1);
            return xml;
        }
    }
}
