/*
 * Holds a field's name, data type and mapping, read from the attributes of an XML node and written
 * back as a single columns element. Init requires all three attributes and throws
 * NullReferenceException when any is missing. Xml concatenates the values between single quotes.
 * For example, name a, type int and mapping m give <columns name='a' type='int' mapping='m' />.
 * Type is always "EditField".
 */
using System;
using System.Xml;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 编辑字段
    /// </summary>
    public class xEditField : IDataField
    {
        //名称
        private string name;
        //映射文件
        private string mapping;
        //类型
        private string dataType;
        //类型
        private string type = "EditField";
        public xEditField() { }

        /// <summary>
        /// 获得或设置名称
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        /// <summary>
        /// 获得或设置映射文件
        /// </summary>
        public string Mapping
        {
            get { return this.mapping; }
            set { this.mapping = value; }
        }
        /// <summary>
        /// 获得或设置类型
        /// </summary>
        public string DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }
        //初始化
        public void Init(XmlNode node)
        {
            this.name = node.Attributes["name"].InnerText;
            this.dataType = node.Attributes["type"].InnerText;
            this.mapping = node.Attributes["mapping"].InnerText;
        }
        /// <summary>
        /// 控件类型
        /// </summary>
        public string Type
        {
            get { return type; }
        }
        /// <summary>
        /// 获得Xml文件
        /// </summary>
        public string Xml
        {
            get
            {
                string xml = "<columns ";
                //文字
                xml += "name='" + this.name + "' ";
                //类型
                xml += "type='" + this.dataType + "' ";
                //映射文件
                xml += "mapping='" + this.mapping + "' ";
                xml += "/>"; 
                return xml; 
            }
        }
    }
}
