/*
 * Provides a layout object with west and east children, the side-by-side counterpart of the north
 * and south layout. Init resolves both child names through the page's CreateObject, requires
 * width, height and autoResize, and treats the two column widths as optional. The WestWidth and
 * EastWidth properties show an empty stored width as "Auto" in the property grid. Xml writes the
 * stored strings, so "Auto" is never written to the output.
 */
using System;

namespace altaTec.XmlConfiguration
{
    public class xWeLayout : xObject, IObject
    {
        public xWeLayout()
        {
        }

        string autoResize, width, height, westWidth, eastWidth;
        
        string type = "WeLayout";

        IObject west = null;
        IObject east = null;

        
        public override void Init(System.Xml.XmlNode node)
        {
            base.Init(node);

            // East is created before west. A missing east, west, width, height or autoResize
            // attribute makes InnerText throw NullReferenceException.
            east = this.Page.CreateObject(node.Attributes["east"].InnerText);
            west = this.Page.CreateObject(node.Attributes["west"].InnerText);
            width = node.Attributes["width"].InnerText;
            height = node.Attributes["height"].InnerText;
            autoResize = node.Attributes["autoResize"].InnerText;
            // An absent column width is stored as empty, which the width properties show as
            // "Auto".
            westWidth = node.Attributes["westWidth"] == null ? "" : node.Attributes["westWidth"].InnerText;
            eastWidth = node.Attributes["eastWidth"] == null ? "" : node.Attributes["eastWidth"].InnerText;
        }

        [System.ComponentModel.Category("行为")]
        public bool AutoResize
        {
            get
            {
                // Only the exact lowercase "true" reads as true, and the setter always stores
                // lowercase.
                return autoResize == "true";
            }
            set
            {
                autoResize = value ? "true" : "false";
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IObject West
        {
            get
            {
                return this.west;
            }
            set
            {
                this.west = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IObject East
        {
            get
            {
                return this.east;
            }
            set
            {
                this.east = value;
            }
        }

        [System.ComponentModel.DisplayName("控件类型")]
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        [System.ComponentModel.Category("布局")]
        [System.ComponentModel.DisplayName("宽度")]
        public string Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        [System.ComponentModel.DisplayName("高度")]
        [System.ComponentModel.Category("布局")]
        public string Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        [System.ComponentModel.DisplayName("左列宽度")]
        [System.ComponentModel.Category("布局")]
        public string WestWidth
        {
            get
            {
                // An empty stored width reads as "Auto", and any other value is returned as
                // stored.
                return this.westWidth == "" ? "Auto" : this.westWidth;
            }
            set
            {
                // Setting "Auto" stores "", so Xml writes westWidth=''. Any other text, including
                // "auto", is stored exactly as given.
                this.westWidth = value == "Auto" ? "" : value;
            }
        }

        [System.ComponentModel.DisplayName("右列宽度")]
        [System.ComponentModel.Category("布局")]
        public string EastWidth
        {
            get
            {
                return this.eastWidth == "" ? "Auto" : this.eastWidth;
            }
            set
            {
                this.eastWidth = value == "Auto" ? "" : value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                // Here the base attributes come first and type follows them, so the element starts
                // with <obj followed by the base attributes.
                xml += base.GetXml();

                xml += "type='WeLayout' ";

                // Throws NullReferenceException if either child has been set to null.
                xml += "east='" + east.Name + "' ";
                xml += "west='" + west.Name + "' ";
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                xml += "autoResize='" + autoResize + "' ";
                xml += "westWidth='" + westWidth + "' ";
                xml += "eastWidth='" + eastWidth + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
}
