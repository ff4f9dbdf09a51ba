/*
 * One level of a single-table tree, naming the field to show and the field to use as the value.
 * Both default to null, and both open xDataFieldEditor in a property grid. Nothing here reads or
 * writes XML.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace altaTec.XmlConfiguration
{
    public class xSingleTableTreeLayer
    {
        public xSingleTableTreeLayer() { }

        string displayField;
        string valueField;
        
        [DisplayName("显示字段")]
        [Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]         
        public string DisplayField
        {
            set { displayField = value; }
            get { return displayField; }
        }

        [DisplayName("值字段")]
        [Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]         
        public string ValueField
        {
            set { valueField = value; }
            get { return valueField; }
        }
    }
}
