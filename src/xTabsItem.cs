/*
 * Pairs a tab title with the page object shown in that tab, and writes them as an items element
 * that refers to the object by name. The title is escaped for its single-quoted attribute. Item
 * must be set before Xml is read, since its Name is used. Type is fixed at "TabsItem" and is not
 * written.
 */
using System;
using System.ComponentModel;
using System.Security;

namespace altaTec.XmlConfiguration
{
    public class xTabsItem
    {
        string title;
        IObject item;
        string type = "TabsItem";
        public xTabsItem() { }

        public string Type
        {
            get { return type; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public IObject Item
        {
            get { return item; }
            set { item = value; }
        }

        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<items ";
                xml += "title='" + SecurityElement.Escape(this.title) + "' ";
                xml += "item='" + this.item.Name + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
}
