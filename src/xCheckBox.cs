/*
 * Defines a text and value pair, and a check box control that also stores the strings used for its
 * checked and unchecked states. Init lets the base read the shared attributes and then replaces
 * the defaults "1" and "0" only when the node carries its own values. Xml writes both values back
 * with the base attributes in one obj element.
 */
using System;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// Pairs a display text with a value of any type, and because it is a struct, assigning it
    /// copies both fields, so changing Text on a copy leaves the original unchanged.
    /// </summary>
    struct ListItem
    {
        private string _text;
        private object _value;

        public ListItem(string text, object value)
        {
            _text = text;
            _value = value;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    public class xCheckBox : xControl, IControl, IObject
    {
        public xCheckBox()
        {
        }

        string type = "CheckBox";

        string checkedValue = "1";
        string uncheckedValue = "0";

        public override void Init(System.Xml.XmlNode node)
        {
            // The base must read the node first, and the check values are applied after it.
            base.Init(node);
            if(node.Attributes["checkedValue"] != null)
                checkedValue = node.Attributes["checkedValue"].InnerText;
            if(node.Attributes["uncheckedValue"] != null)
                 uncheckedValue = node.Attributes["uncheckedValue"].InnerText;
        }

        /// <summary>
        /// Always "CheckBox", and shown read-only in the property grid.
        /// </summary>
        [System.ComponentModel.DisplayName("控件类型")]
        [System.ComponentModel.ReadOnly(true)]
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        public string CheckedValue
        {
            get
            {
                return this.checkedValue;
            }
            set
            {
                this.checkedValue = value;
            }
        }

        public string UncheckedValue
        {
            get
            {
                return this.uncheckedValue;
            }
            set
            {
                this.uncheckedValue = value;
            }
        }

        /// <summary>
        /// Kept out of the property grid, and with the defaults it starts as &lt;obj
        /// type='CheckBox'  checkedValue='1'  uncheckedValue='0' followed by the base attributes
        /// and /&gt;.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";

                xml += "type='CheckBox' ";

                xml += " checkedValue='" + checkedValue + "' ";
                xml += " uncheckedValue='" + uncheckedValue + "' ";

                // The shared attributes come from the base class and go inside the same element,
                // after the check values.
                xml += base.GetXml();

                xml += " />";

                return xml;
            }
        }

    }
}
