/*
 * Reads data-entity definitions from the database. One _A01 row gives an entity's own values, and
 * its _A02 rows, ordered by rowid, become its fields in the order they were inserted. The
 * eDbOperator is passed to each call instead of being stored. GetForeignKey looks through the same
 * field rows for the first Relation field of the child entity whose related entity is the parent.
 */
using System;
using System.Data;
using altaTec.Data;

namespace altaTec.Design
{
    /// <summary>
    /// 数据实体管理类
    /// Entities are rows of _A01 and their fields rows of _A02, in the order they were stored.
    /// </summary>
    public class DataEntityManager
    {
        public DataEntityManager()
        {
        }
        /// <summary>
        /// 读取数据实体及其字段
        /// </summary>
        public DataEntity CreateDataEntity(string entityID, eDbOperator dbOperator)
        {
            DataTable table = dbOperator.ExecuteTable("select C01,C02,C03,C04,C05,C06 from _A01 where C01=?", entityID);
            // An unknown ID raises an exception whose message contains the ID; it does not return
            // null.
            if (table.Rows.Count == 0)
            {
                throw new Exception("数据实体" + entityID + "不存在");
            }
            // If several rows share the ID, only the first one returned is used.
            DataRow row = table.Rows[0];
            DataEntity entity = new DataEntity();
            entity.ID = Convert.ToString(row["C01"]);
            entity.Name = Convert.ToString(row["C02"]);
            entity.Description = Convert.ToString(row["C03"]);
            entity.PrimaryKey = Convert.ToString(row["C04"]);
            entity.DataSourceID = Convert.ToString(row["C05"]);
            // Convert.ToString turns a NULL column into "", so a missing page size reads as the
            // empty string, which means the default size.
            entity.pageSize = Convert.ToString(row["C06"]);
            table = dbOperator.ExecuteTable("select * from _A02 where C01=? order by rowid", entityID);
            foreach (DataRow r in table.Rows)
            {
                DataField field = new DataField();
                field.Alias = Convert.ToString(r["C02"]);
                field.Description = Convert.ToString(r["C03"]);
                field.DataType = Convert.ToString(r["C04"]);
                // Enum.Parse is case-sensitive and throws on an empty or unknown name. Every field
                // row therefore needs a valid field type, edit control type and query control
                // type.
                field.FieldType = (DataFieldType)Enum.Parse(typeof(DataFieldType), Convert.ToString(r["C05"]));
                // Only the exact text "true" counts; "True" or "1" read as false.
                field.ListDisplay = Convert.ToString(r["C06"]) == "true";
                field.DisplayFormat = Convert.ToString(r["C07"]);
                field.Validator = Convert.ToString(r["C08"]);
                field.DefaultValue = Convert.ToString(r["C09"]);
                field.EditControlType = (ControlType)Enum.Parse(typeof(ControlType), Convert.ToString(r["C10"]));
                field.QueryControlType = (ControlType)Enum.Parse(typeof(ControlType), Convert.ToString(r["C11"]));
                field.EditControlPropertiesXml = Convert.ToString(r["C12"]);
                field.QueryControlPropertiesXml = Convert.ToString(r["C13"]);
                // Only the related entity's ID is read; RelationObject is left unset here.
                field.RelationObjectID = Convert.ToString(r["C14"]);
                entity.Fields.Add(field);
            }
            return entity;
        }
        /// <summary>
        /// 获得外键：子实体中关联到父实体的字段别名，没有时返回""
        /// </summary>
        public string GetForeignKey(string parentID, string childID, eDbOperator dbOperator)
        {
            // A match needs a field of the child whose type is Relation and whose related entity
            // is the parent; with several matches the earliest stored wins. For example, with
            // Emp's DeptID relating to entity 1, asking with parent 1 and child Emp gives DeptID,
            // and the reversed pair gives "".
            DataTable table = dbOperator.ExecuteTable("select C02 from _A02 where C01=? and C05='Relation' and C14=? order by rowid", childID, parentID);
            return table.Rows.Count == 0 ? "" : table.Rows[0][0].ToString();
        }
    }
}
