/*
 * Provides a layout object with a north child and a south child, each referred to by name. Init
 * resolves both names through the page's CreateObject and reads the size settings. It requires
 * width, height and autoResize, and sets either section height to empty when absent. DependObjects
 * reports the two child names. Xml writes every setting back as attributes, including the heights
 * even when they are empty. All sizes stay as strings, and only autoResize is turned into a bool,
 * through its property.
 */
using System;

namespace altaTec.XmlConfiguration
{
    public class xNsLayout : xObject, IObject
    {
        public xNsLayout()
        {
        }

        string autoResize,width,height,northHeight,southHeight;

        string type = "NsLayout";

        IObject north = null;
        IObject south = null;

        public override void Init(System.Xml.XmlNode node)
        {
            base.Init(node);

            // The children are created before the sizes are read. A missing north, south, width,
            // height or autoResize attribute makes InnerText throw NullReferenceException.
            north = this.Page.CreateObject(node.Attributes["north"].InnerText);
            south = this.Page.CreateObject(node.Attributes["south"].InnerText);
            width = node.Attributes["width"].InnerText;
            height = node.Attributes["height"].InnerText;
            autoResize = node.Attributes["autoResize"].InnerText;
            northHeight = node.Attributes["northHeight"] == null ? "" : node.Attributes["northHeight"].InnerText;
            southHeight = node.Attributes["southHeight"] == null ? "" : node.Attributes["southHeight"].InnerText;
        }

        [System.ComponentModel.Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // Joins the two names with a comma, so children header and footer give
                // "header,footer". Both children must be set, or reading Name throws.
                return north.Name + "," + south.Name;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool AutoResize
        {
            get
            {
                // Only the exact lowercase "true" counts, so a stored "True" or "1" reads as
                // false.
                return autoResize == "true";
            }
            set
            {
                // Writing through the property always stores a lowercase "true" or "false".
                autoResize = value ? "true" : "false";
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IObject North
        {
            get
            {
                return this.north;
            }
            set
            {
                this.north = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IObject South
        {
            get
            {
                return this.south;
            }
            set
            {
                this.south = value;
            }
        }

        public string NorthHeight
        {
            // A null height is read and stored as an empty string, so heights set through these
            // properties never reach Xml as null.
            get { return this.northHeight == null ? "" : this.northHeight; }
            set { this.northHeight = value == null ? "" : value; }
        }

        public string SouthHeight
        {
            get { return this.southHeight == null ? "" : this.southHeight; }
            set { this.southHeight = value == null ? "" : value; }
        }

        [System.ComponentModel.DisplayName("控件类型")]
        public string Type
        {
            get
            {
                return this.type;
            }
        }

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

        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='NsLayout' ";

                xml += base.GetXml();

                xml += "north='" + north.Name + "' ";
                xml += "south='" + south.Name + "' ";
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                // Empty heights are still written, for example southHeight='', and Init reads that
                // back as an empty string.
                xml += "southHeight='" + southHeight + "' ";
                xml += "northHeight='" + northHeight + "' ";
                xml += "autoResize='" + autoResize + "' ";
                xml += "/>";

                return xml;
            }
        }
    }
}
