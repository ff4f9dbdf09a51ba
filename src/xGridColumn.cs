/*
 * Holds one grid column's settings, loaded from a column element and written back as one. In a
 * PropertyGrid the properties show display names; Field opens xDataFieldEditor, and Width goes
 * through xGridColumnWidthEditor, which offers 80, auto and 100% and normalises typed widths. The
 * editor and filter types are kept as strings and exposed as ControlType values.
 */
using System;
using System.ComponentModel;
using System.Xml;
using altaTec.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Security;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 表格栏目
    /// </summary>
    public class xGridColumn
    {
        public xGridColumn() { }
        private string header;
        private string width;
        private string field;
        private string displayField;
        private string editorType;
        private string filterType;
        private string type = "GridColumn";
        /// <summary>
        /// 装入Xml节点
        /// </summary>
        public void LoadXml(string xml)
        {
            // A resolver of null keeps the parse from fetching external DTDs or entities; only the
            // document's root element is loaded.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            LoadXml(xmlDoc.DocumentElement);
        }
        /// <summary>
        /// 装入Xml节点
        /// </summary>
        public void LoadXml(XmlElement element)
        {
            // GetAttribute returns "" for a missing attribute, so after loading no field is null.
            header = element.GetAttribute("header");
            width = element.GetAttribute("width");
            // A column with no width attribute gets width "100".
            if(width == "")width = "100";
            field = element.GetAttribute("field");
            editorType = element.GetAttribute("editorType");
            filterType = element.GetAttribute("filterType");
            displayField = element.GetAttribute("displayField");
        }
        [ReadOnly(true),DisplayName("类型")]
        public string Type
        {
            get { return type; }
        }
        /// <summary>
        /// 栏位标题
        /// </summary>
        [DisplayName("列标题")]
        public string Header
        {
            get { return header; }
            set { header = value; }
        }
        /// <summary>
        /// 字段
        /// </summary>
        [DisplayName("字段"),Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]
        public string Field
        {
            get { return field; }
            set { field = value; }
        }
        /// <summary>
        /// 显示字段
        /// </summary>
        [DisplayName("显示字段")]
        public string DisplayField
        {
            get { return displayField; }
            set { displayField = value; }
        }
        /// <summary>
        /// 编辑器类型
        /// </summary>
        public string EditorTypeString
        {
            // Returns the stored text, which is "" when the element had no editorType attribute.
            get { return editorType; }
        }
        /// <summary>
        /// 编辑控件类型
        /// </summary>
        public ControlType EditorType
        {
            // Enum.GetName returns null for a value not defined in ControlType, and the getter
            // then reads TextBox.
            set { editorType = Enum.GetName(typeof(ControlType), value); }
            get
            {
                // Parsing is case-insensitive; an absent or empty editorType reads as TextBox, and
                // an unknown one throws ArgumentException.
                if (string.IsNullOrEmpty(editorType)) return ControlType.TextBox;
                return (ControlType)Enum.Parse(typeof(ControlType), editorType, true);
            }
        }
        /// <summary>
        /// 过滤控件类型
        /// </summary>
        public ControlType FilterType
        {
            // Stores the enum member name; the getter follows the same parsing rules as
            // EditorType.
            set { filterType = Enum.GetName(typeof(ControlType), value); }
            get { 
                if (string.IsNullOrEmpty(filterType)) return ControlType.TextBox;
                return (ControlType)Enum.Parse(typeof(ControlType), filterType, true);
            }
        }
        /// <summary>
        /// 宽度
        /// </summary>
        [DisplayName("宽度"),TypeConverter(typeof(xGridColumnWidthEditor))]
        public string Width
        {
            get { return width; }
            set { width = value; }
        }
        /// <summary>
        /// 获得Xml
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<column ";
                // Header, field and displayField are escaped, which turns &, <, >, " and ' into
                // entities; width, editorType and filterType are written as stored.
                xml += "header='" + SecurityElement.Escape(header) + "' ";
                xml += "width='" + width + "' ";
                xml += "field='" + SecurityElement.Escape(field) + "' ";
                xml += "editorType='" + editorType + "' ";
                xml += "filterType='" + filterType + "' ";
                xml += "displayField='" + SecurityElement.Escape(displayField) + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
    /// <summary>
    /// 宽度转换器
    /// </summary>
    class xGridColumnWidthEditor : StringConverter
    {
        /// <summary>
        /// Supplying standard values gives the Width property a drop-down list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so a width that is not in the list can still be typed.
            return false;
        }
        /// <summary>
        /// 能否转换到目标类型
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                //能由SelectedValues格式数据转换到string类型数据
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        //值转换
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The display form is lower-cased; auto, 100% and "" show unchanged and anything
                // else gets px, so "80" shows as "80px" and "AUTO" as "auto".
                string result = Convert.ToString(value).ToLower();
                if (result == "auto" || result == "100%" || result == "")
                {
                    return result;
                }
                else
                {
                    return result + "px";
                }
                
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // A typed width becomes the stored value. auto, 100% and "" are kept after
                // lower-casing, and any other text loses its trailing p, x and t characters and
                // must then parse as an int. So "120px" stores "120", "12pt" stores "12", and
                // "abc" or "50%" fall back to "auto".
                string result = Convert.ToString(value).ToLower();
                if (result == "auto" || result == "100%" || result == "")
                {
                    return result;
                }
                else
                {
                    result = result.TrimEnd(new char[] { 'p', 'x','t' });
                    int i;
                    //去掉n个字符后的数据为int型
                    if (int.TryParse(result, out i))
                    {
                        return Convert.ToString(i);
                    }
                    //去掉n个字符后的数据为非int型
                    else
                    {
                        return "auto";
                    }
                }

            }
            return base.ConvertFrom(context, culture, value);
        }
        //返回可选列表
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {


            // These are the choices offered in the drop-down; any other value can still be typed
            // because the list is not exclusive.
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(new string[] { "80", "auto", "100%" });
        }
    }
}
