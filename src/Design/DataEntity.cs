/*
 * Holds one data entity: its identifying values and its ordered list of fields. The field list is
 * created once and has no setter, so callers add fields to it in place. The two getters select
 * from that list. Edit fields leave out every field whose alias equals PrimaryKey, and list fields
 * are the whole list.
 */
using System.Collections.Generic;

namespace altaTec.Design
{
    /// <summary>
    /// 数据实体定义
    /// </summary>
    public class DataEntity
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string PrimaryKey { get; set; }
        public string DataSourceID { get; set; }
        /// <summary>
        /// 分页大小，""表示使用缺省值
        /// </summary>
        public string pageSize { get; set; }
        private IList<DataField> fields = new List<DataField>();
        public IList<DataField> Fields
        {
            get { return fields; }
        }
        /// <summary>
        /// 编辑字段：除主键外的所有字段
        /// </summary>
        public IList<DataField> GetEditFields()
        {
            IList<DataField> list = new List<DataField>();
            foreach (DataField field in fields)
            {
                // This is an ordinal string comparison by alias. For fields ID, DeptID and Name
                // with PrimaryKey ID, the result is DeptID, Name.
                if (field.Alias != PrimaryKey)
                    list.Add(field);
            }
            return list;
        }
        /// <summary>
        /// 列表字段：所有字段
        /// </summary>
        public IList<DataField> GetListFields()
        {
            // This returns the entity's own list, not a copy, so adding to the result adds a field
            // to the entity.
            return fields;
        }
    }
}
