/*
 * Reads template catalogues from Properties.xml files on disk. Load must run first, because it
 * stores the root folder that GetDataEntities later joins with a template name to find that
 * template's own Properties.xml. Both methods return new lists of plain name and description
 * records taken from element attributes.
 */
using System.Collections.Generic;
using altaTec.Design;

namespace altaTec.XmlConfiguration
{
    public class TemplateManager
    {
        public TemplateManager()
        {
        }

        /// <summary>
        /// Set by Load and read by GetDataEntities, so Load has to be called before any template is
        /// opened.
        /// </summary>
        string templatesPath;
        IList<Template> templates = null;

        /// <summary>
        /// 加载指定路径下的模板列表
        /// </summary>
        /// <param name="templatesPath"></param>
        /// <returns></returns>
        public IList<Template> Load(string templatesPath)
        {
            this.templatesPath = templatesPath;
            templates = new List<Template>();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Clearing the resolver stops the document from fetching external resources that the
            // file refers to.
            doc.XmlResolver = null;
            // The folder is joined with a backslash, so a root of Templates opens
            // Templates\Properties.xml.
            doc.Load(templatesPath + @"\Properties.xml");
            Template t = null;
            // Every child element of the root counts as a template, and each needs both a
            // description and a name attribute. Comments and other nodes are skipped.
            for (int i = 0, count = doc.DocumentElement.ChildNodes.Count; i < count; ++i)
            {
                if (!(doc.DocumentElement.ChildNodes[i] is System.Xml.XmlElement)) continue;
                t = new Template();
                t.Description = doc.DocumentElement.ChildNodes[i].Attributes["description"].InnerText;
                t.Name = doc.DocumentElement.ChildNodes[i].Attributes["name"].InnerText;

                templates.Add(t);
            }
            return templates;
        }

        public IList<DataEntity> GetDataEntities(string templateName)
        {
            IList<DataEntity> dataEntities = new List<DataEntity>();
            DataEntity e = null;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            // Each template keeps its own catalogue one level down, so template Orders under root
            // Templates opens Templates\Orders\Properties.xml.
            doc.Load(templatesPath + @"\" + templateName + @"\Properties.xml");
            // Only direct DataEntity children of the root are read, and each must carry both
            // description and name, or reading InnerText throws NullReferenceException.
            System.Xml.XmlNodeList nodes = doc.DocumentElement.SelectNodes("DataEntity");
            for(int i=0 ,count=nodes.Count ; i<count ; ++ i)
            {
                e = new DataEntity();
                e.Description = nodes[i].Attributes["description"].InnerText;
                e.Name = nodes[i].Attributes["name"].InnerText;
                dataEntities.Add(e);
            }
            return dataEntities;
        }
    }
}
