using System;
using System.IO;
using altaTec.Data;

namespace altaTec.XmlConfiguration.Tests
{
    /// <summary>
    /// A new SQLite file made from sql/schema.sql, and the example's template folder and sample
    /// entities.
    /// </summary>
    static class TestDb
    {
        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string TemplatesPath = Path.Combine(BaseDir, "templates");

        public static eDbOperator Create()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            eDbOperator db = new eDbOperator("Data Source=" + file);
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(BaseDir, "sql", "schema.sql")));
            return db;
        }

        /// <summary>
        /// A Maker for business "b1" on the example's Staff template, its Emp and Leave entities
        /// mapped to the sample entities 3 and 4; the given SQL runs after the sample entities.
        /// </summary>
        public static Maker CreateMaker(out eDbOperator db, params string[] sql)
        {
            db = Create();
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(BaseDir, "entities.sql")));
            foreach (string s in sql)
                db.ExecuteNonQuery(s);
            Maker maker = new Maker(db, "b1", TemplatesPath, "Staff");
            maker.AddEntityName("Emp", "3");
            maker.AddEntityName("Leave", "4");
            maker.CreateEntities(db);
            return maker;
        }
    }
}
