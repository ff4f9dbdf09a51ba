/*
 * Holds a grid panel's layout settings together with its grid and toolbar, both looked up by name
 * through the page during Init, and writes them back as an obj element. DependObjects lists the
 * grid and then the toolbar, so the page writes both before the panel. Every attribute read in
 * Init is required. Grid and toolbar must be set before DependObjects or Xml is read, because both
 * use their names.
 */
using System;

using System.Xml;
using System.ComponentModel;
using System.Security;
namespace altaTec.XmlConfiguration
{
    public class xGridPanel : xObject,IObject
    {
        /// <summary>
        /// Kept as the raw attribute text. Only the exact text "true" reads as true, so "True" or
        /// "1" read as false.
        /// </summary>
        string autoResize;
        string width;
        string height;
        string title;

        xToolbar toolbar;
        string type = "GridPanel";
        xGrid grid = null;
        public xGridPanel()
        {
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            this.autoResize = node.Attributes["autoResize"].InnerText;
            // Page.CreateObject returns the cached instance if that name was already built. A grid
            // named by several panels is therefore one object.
            this.grid = (xGrid)Page.CreateObject(node.Attributes["grid"].InnerText);
            this.toolbar = (xToolbar)Page.CreateObject(node.Attributes["toolbar"].InnerText);
            this.width = node.Attributes["width"].InnerText;
            this.height = node.Attributes["height"].InnerText;
            this.title = node.Attributes["title"].InnerText;
        }
        public override string DependObjects
        {
            get
            {
                // Example: grid "g1" and toolbar "tb1" give "g1,tb1". xPage.AddOrderObjects splits
                // this to place both ahead of the panel.
                return this.grid.Name + "," + this.toolbar.Name;
            }
        }
        [Browsable(false)]
        public bool AutoResize
        {
            // Storing lowercase text means Xml writes exactly what the getter compares against.
            set { this.autoResize = value ? "true" : "false"; }
            get { return autoResize == "true"; }
        }
        [Browsable(false)]
        public xGrid Grid
        {
            set { this.grid = value; }
            get { return grid; }
        }

        public xToolbar Toolbar
        {
            set { this.toolbar = value; }
            get { return this.toolbar; }
        }

        [DisplayName("控件类型")]
        public string Type
        {
            get
            {
                return this.type;
            }
        }
        [DisplayName("标题")]
        public string Title
        {
            set { this.title = value; }
            get { return this.title; }
        }

        [DisplayName("宽度"),Category("布局")]
        public string Width
        {
            set { this.width = value; }
            get { return this.width; }
        }
        [Category("布局"),DisplayName("高度")]
        public string Height
        {
            set { this.height = value; }
            get { return this.height; }
        }
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='GridPanel' ";
                xml += base.GetXml();
                xml += "autoResize='" + this.autoResize + "' ";
                xml += "grid='" + this.grid.Name + "' ";
                xml += "toolbar='" + this.toolbar.Name + "' ";
                xml += "width='" + this.width + "' ";
                xml += "height='" + this.height + "' ";
                // SecurityElement.Escape turns quotes, ampersands and angle brackets in the title
                // into entities, so the single-quoted attribute stays well formed.
                xml += "title='" + SecurityElement.Escape(this.title) + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
}
