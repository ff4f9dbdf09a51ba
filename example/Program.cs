/*
 * Runs one generation cycle from the command line. args[0] names the SQLite file and args[1] the
 * template, and each further argument gives the ID of one data entity of that template, in order.
 * A database file that does not exist yet first gets schema.sql and then entities.sql. The
 * template's entities receive their IDs, and Maker stores the pages under the fixed business id.
 * Manager then reads pages for that same business id, prints each page's XML and saves them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using altaTec.Data;
using altaTec.Design;
using altaTec.XmlConfiguration;

namespace altaTec.XmlConfiguration.Example
{
    /// <summary>
    /// Generates a business's pages from a template into a SQLite database, then loads, prints
    /// and saves them again.
    /// Usage: altaTec.XmlConfiguration.Example.exe database-file template entity-id...
    /// (one entity id for each data entity of the template, in its order)
    /// </summary>
    class Program
    {
        const string businessId = "demo";

        static void Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string templatesPath = Path.Combine(baseDir, "templates");
            // The check happens before any query runs, so it still reflects whether the file
            // existed when the program started.
            bool isNew = !File.Exists(args[0]);
            eDbOperator db = new eDbOperator("Data Source=" + args[0]);
            if (isNew)
            {
                // The schema script runs before entities.sql.
                db.ExecuteNonQuery(File.ReadAllText(Path.Combine(baseDir, "sql", "schema.sql")));
                db.ExecuteNonQuery(File.ReadAllText(Path.Combine(baseDir, "entities.sql")));
            }

            TemplateManager templateManager = new TemplateManager();
            // Templates are only listed here, from the Functions folder joined with a backslash
            // separator. The template actually used is the one named by args[1].
            foreach (Template t in templateManager.Load(templatesPath + @"\Functions"))
            {
                Console.WriteLine("template: " + t.Name + " (" + t.Description + ")");
            }
            IList<DataEntity> entities = templateManager.GetDataEntities(args[1]);
            // Arguments from index 2 map one to one onto the entities in the order GetDataEntities
            // returns them. Too few arguments makes args[2 + i] throw IndexOutOfRangeException,
            // and extra arguments are ignored.
            for (int i = 0; i < entities.Count; i++)
            {
                entities[i].ID = args[2 + i];
                Console.WriteLine("data entity: " + entities[i].Name + " (" + entities[i].Description + ") -> " + entities[i].ID);
            }

            // Maker and Manager below share the same database and business id, so the pages
            // printed are read from where Maker stores them.
            Maker maker = new Maker(db, businessId, templatesPath, args[1]);
            maker.SetEntitiesName(entities);
            maker.CreateEntities(db);
            maker.MakeFile();

            Manager manager = new Manager(db, businessId);
            foreach (xPage page in manager.Pages)
            {
                Console.WriteLine();
                Console.WriteLine("page: " + page.Name);
                Console.WriteLine(page.PageXml);
            }
            manager.Save();
        }
    }
}
