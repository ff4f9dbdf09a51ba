/*
 * Describes one field of a data entity as stored in a field row. It holds the field's alias and
 * types, whether it shows in lists, and which controls edit and query it, with each control's
 * extra settings kept as XML text. RelationObjectID names a related entity by ID, while
 * RelationObject can hold that entity itself.
 */
namespace altaTec.Design
{
    /// <summary>
    /// 数据实体字段定义
    /// </summary>
    public class DataField
    {
        /// <summary>
        /// 字段别名
        /// </summary>
        public string Alias { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        public DataFieldType FieldType { get; set; }
        /// <summary>
        /// 是否在列表中显示
        /// </summary>
        public bool ListDisplay { get; set; }
        public string DisplayFormat { get; set; }
        public string Validator { get; set; }
        public string DefaultValue { get; set; }
        public ControlType EditControlType { get; set; }
        public ControlType QueryControlType { get; set; }
        /// <summary>
        /// 编辑控件的属性XML，例如 &lt;ValueField value="Dept.ID"/&gt;
        /// </summary>
        public string EditControlPropertiesXml { get; set; }
        public string QueryControlPropertiesXml { get; set; }
        /// <summary>
        /// 关联数据实体ID，没有时为""
        /// </summary>
        public string RelationObjectID { get; set; }
        public DataEntity RelationObject { get; set; }
    }
}
