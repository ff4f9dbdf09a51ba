using System.Data;
using altaTec.Data;

namespace altaTec.DAL
{
    /// <summary>
    /// 配置文件操作类
    /// A configuration file is a row of _A04: C01 business id, C02 file name, C03 text. Files
    /// shared by every business are stored with an empty business id.
    /// </summary>
    public class ConfigurationFile
    {
        private eDbOperator dbOperator;
        public ConfigurationFile(eDbOperator dbOperator)
        {
            this.dbOperator = dbOperator;
        }
        /// <summary>
        /// 保存文件，替换同一业务下的同名文件
        /// </summary>
        public void Save(string businessId, string fileName, string text)
        {
            dbOperator.ExecuteNonQuery("insert or replace into _A04 (C01,C02,C03) values (?,?,?)", businessId, fileName, text);
        }
        /// <summary>
        /// 获得共享文件的内容，没有时返回null
        /// </summary>
        public string GetFileText(string fileName)
        {
            DataTable table = dbOperator.ExecuteTable("select C03 from _A04 where C01='' and C02=?", fileName);
            return table.Rows.Count == 0 ? null : table.Rows[0][0].ToString();
        }
    }
}
