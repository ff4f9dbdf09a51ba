/*
 * Defines a check box list that refers to other page objects by name and can carry optional value
 * and display field names. Init reads the two fields and turns the comma-separated items attribute
 * into objects through the page's CreateObject, so the page must be available when Init runs. Xml
 * reverses this: it writes only the fields that are not empty, then the base attributes, then the
 * item names joined again with commas.
 */
using System;
using System.Collections.Generic;

namespace altaTec.XmlConfiguration
{
    public class xCheckBoxList : xObject, IObject
    {
        public xCheckBoxList()
        {
        }

        string type = "CheckBoxList";
        string valueField = "";
        string displayField = "";

        /// <summary>
        /// Null until Init runs, and both Xml and GetItemsName read it, so they need Init to have
        /// built it first.
        /// </summary>
        IList<IObject> items = null;

        public override void Init(System.Xml.XmlNode node)
        {
            base.Init(node);
            // Both fields are optional, as Xml leaves empty ones out.
            if (node.Attributes["valueField"] != null)
                valueField = node.Attributes["valueField"].InnerText;
            if (node.Attributes["displayField"] != null)
                displayField = node.Attributes["displayField"].InnerText;

            items = new List<IObject>();
            // Unlike the two fields, items is required. An empty value gives no items, while "a,b"
            // creates two objects in that order. Names are not trimmed, so "a, b" asks the page
            // for " b".
            string str = node.Attributes["items"].InnerText;
            if (str != "")
            {
                string[] itemNames = str.Split(new char[] { ',' });
                for (int i = 0, count = itemNames.Length; i < count; ++i)
                {
                    items.Add(this.Page.CreateObject(itemNames[i]));
                }
            }
        }

        [System.ComponentModel.DisplayName("值字段")]
        public string ValueField
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.ComponentModel.DisplayName("显示字段")]
        public string DisplayField
        {
            get
            {
                return this.displayField;
            }
            set
            {
                this.displayField = value;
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

        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";

                xml += "type='CheckBoxList' ";

                if (valueField != "")
                    xml += "valueField='" + valueField + "' ";
                if(displayField != "")
                    xml += "displayField='" + displayField + "' ";

                xml += base.GetXml();

                xml += "items='" + GetItemsName() + "' ";

                xml += "/>";

                return xml;
            }
        }

        /// <summary>
        /// Puts a comma before each name and then removes the first character. For example, items a
        /// and b give ",a,b" and then "a,b", and no items give "".
        /// </summary>
        private string GetItemsName()
        {
            string names = "";
            for (int i = 0, count = items.Count; i < count; ++i)
            {
                names += "," + items[i].Name;
            }
            if (names.Length > 0)
                names = names.Substring(1);
            return names;
        }
    }
}
