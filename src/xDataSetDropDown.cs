/*
 * Reads a drop-down control's settings from its obj element and links it to a grid panel, which is
 * looked up by name through the owning page. Init calls Page.CreateObject, so Page must be set
 * first, as xPage.GetObject does before Init. DependObjects returns the panel's name so that the
 * page writes the panel ahead of this control. Xml writes every setting back as an attribute,
 * empty ones included.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace altaTec.XmlConfiguration
{
    public class xDataSetDropDown : xControl, IControl, IObject
    {
        string valueField;
        string displayField;

        string type = "DataSetDropDown";
        /// <summary>
        /// Stays null when the element has no gridPanel attribute or an empty one. Xml and
        /// DependObjects then write "" in its place.
        /// </summary>
        xGridPanel gridPanel = null;
        /// <summary>
        /// Default sizes. Init always replaces both from required attributes.
        /// </summary>
        string boxWidth = "500";
        string boxHeight = "400";
        /// <summary>
        /// Stays "" unless the element has a textField attribute. It is one of only two optional
        /// attributes read here.
        /// </summary>
        string textField = "";
        public xDataSetDropDown()
        {

        }

        public override void Init(XmlNode node)
        {
            base.Init(node);
            // GetAttribute returns "" for a missing attribute, so a missing gridPanel and an empty
            // one both skip the lookup.
            if (((XmlElement)node).GetAttribute("gridPanel") != "")
                this.gridPanel = (xGridPanel)Page.CreateObject(node.Attributes["gridPanel"].InnerText);
            // The Attributes indexer returns null for a missing attribute, so InnerText then
            // throws NullReferenceException. boxHeight, boxWidth, valueField and displayField must
            // therefore be present.
            this.boxHeight = node.Attributes["boxHeight"].InnerText;
            this.boxWidth = node.Attributes["boxWidth"].InnerText;
            this.valueField = node.Attributes["valueField"].InnerText;
            this.displayField = node.Attributes["displayField"].InnerText;
            if(node.Attributes["textField"] !=null)
                this.textField = node.Attributes["textField"].InnerText;
        }
        public override string DependObjects
        {
            get
            {
                // xPage.AddOrderObjects skips empty entries, so a control with no panel adds no
                // dependency.
                return this.gridPanel == null ? "" : this.gridPanel.Name;
            }
        }
        public string ValueField
        {
            set { this.valueField = value; }
            get { return this.valueField; }
        }
        public string DisplayField
        {
            set { this.displayField = value; }
            get { return this.displayField; }
        }
        public string TextField
        {
            set { this.textField = value; }
            get { return this.textField; }
        }

        public xGridPanel GridPanel
        {
            set { this.gridPanel = value; }
            get { return this.gridPanel; }
        }
        public string Type
        {
            get
            {
                return type;
            }
        }
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='DataSetDropDown' ";
                xml += base.GetXml();
                xml += "gridPanel='" + (this.gridPanel == null ? "" : this.gridPanel.Name) + "' ";
                xml += "boxWidth='" + this.boxWidth + "' ";
                xml += "boxHeight='" + this.boxHeight + "' ";
                xml += "valueField='" + this.valueField + "' ";
                xml += "displayField='" + this.displayField + "' ";
                xml += "textField='" + this.textField + "' ";
                xml += " />";
                return xml;
            }
        }

    }
}
