using System;
using System.IO;
using altaTec.Data;

namespace altaTec.XmlConfiguration.Tests
{
    /// <summary>
    /// A new SQLite file made from sql/schema.sql.
    /// </summary>
    static class TestDb
    {
        public static eDbOperator Create()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            eDbOperator db = new eDbOperator("Data Source=" + file);
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql")));
            return db;
        }
    }
}
