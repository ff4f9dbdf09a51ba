/*
 * Builds a business's page configuration from a template group on disk and stores it through
 * ConfigurationFile. The constructor reads the group's Properties.xml into a page list and a map
 * from entity name to parent entity name. Callers then register entity names with their IDs and
 * call CreateEntities, which loads those entities and their related entities and turns each parent
 * name into a foreign key. Finally MakeFile or RemarkFile runs GetPage for each listed page,
 * filling its objects from the shared entities, entityNameList and foreignKeys dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using altaTec.Data;
using altaTec.DAL;
using altaTec.Design;
using System.Xml;
using System.IO;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 配置生成类
    /// </summary>
    public class Maker
    {
        /// <summary>
        /// Folder name under templatesPath\Functions; every path this class builds is templatesPath
        /// + "\Functions\" + templateGroup.
        /// </summary>
        private string templateGroup;
        private string templatesPath;
        /// <summary>
        /// 业务标识
        /// </summary>
        private string businessId;
        private eDbOperator dbOperator;
        /// <summary>
        /// 表名列表
        /// </summary>
        private IDictionary<string,string> entityNameList = new Dictionary<string, string>();

        /// <summary>
        /// Registers each entity's Name with its ID through AddEntityName, so a name repeated in
        /// the list makes the Add throw partway through.
        /// </summary>
        public void SetEntitiesName(IList<DataEntity> dataEntities)
        {
            foreach (var item in dataEntities)
            {
                this.AddEntityName(item.Name, item.ID);
            }
        }
        /// <summary>
        /// 数据实体列表
        /// key:数据实体名称
        /// value:数据实体
        /// </summary>
        private IDictionary<string, DataEntity> entities = new Dictionary<string, DataEntity>();
        /// <summary>
        /// 外键列表
        /// key=外键名称，value=主键表名
        /// </summary>
        private IDictionary<string, string> foreignKeys = null;
        /// <summary>
        /// 模板页列表
        /// </summary>
        private IList<string> pages = null;
        /// <summary>
        /// 配置文件操作类
        /// </summary>
        private ConfigurationFile configurationFile = null;
        /// <summary>
        /// PropertiesInit runs here, so pages and foreignKeys are filled before any other call; a
        /// missing or unreadable Properties.xml makes construction itself throw.
        /// </summary>
        public Maker(eDbOperator dbOperator, string businessId,string templatesPath,string templateName)
        {
            this.templateGroup = templateName;
            this.templatesPath = templatesPath;
            this.dbOperator = dbOperator;
            this.businessId = businessId;
            configurationFile = new altaTec.DAL.ConfigurationFile(dbOperator);
            PropertiesInit();
        }
        /// <summary>
        /// 添加表
        /// </summary>
        /// <param name="entityName"></param>
        public void AddEntityName(string entityName, string entityID)
        {
            // Dictionary.Add throws ArgumentException when the name is already registered, so each
            // entity name can be added only once.
            entityNameList.Add(entityName, entityID);
        }
        /// <summary>
        /// 创建数据实体
        /// </summary>
        /// <param name="dbOperator"></param>
        public void CreateEntities(eDbOperator dbOperator)
        {
            DataEntityManager manager = new DataEntityManager();
            DataEntity dataEntity = null;
            string f;
            // entityNameList maps name to ID, while entities is keyed by ID, so an entity already
            // loaded directly or as an earlier entity's relation is not created again.
            foreach(KeyValuePair<string,string> item in entityNameList)
            {
                if (!entities.ContainsKey(item.Value))
                {
                    dataEntity = manager.CreateDataEntity(item.Value, dbOperator);
                    entities.Add(item.Value, dataEntity);
                    //创建关联数据实体
                    foreach(var field in dataEntity.Fields)
                    {
                        // Both relation kinds get their target entity built into RelationObject;
                        // the built object is added to entities only when no entity with that ID
                        // is there yet, otherwise the earlier instance stays in the dictionary.
                        if (field.FieldType == DataFieldType.EntityRelation || field.FieldType == DataFieldType.Relation)
                        {
                            // An empty RelationObjectID stops the whole run with an exception
                            // naming the entity description and the field alias.
                            if (field.RelationObjectID == "")
                            {
                                throw new Exception(dataEntity.Description +"."+ field.Alias + "对象字段为关联数据实体");
                            }
                            field.RelationObject = manager.CreateDataEntity(field.RelationObjectID, dbOperator);
                            if(!entities.ContainsKey(field.RelationObjectID))
                            entities.Add(field.RelationObjectID, field.RelationObject);
                        }
                    }
                }

                // Every added entity name must appear as a DataEntity in Properties.xml, or
                // the indexer throws KeyNotFoundException. A non-empty value names the parent
                // entity, which must also have been added. This runs also for an entity that
                // was already loaded as a relation.
                f = foreignKeys[item.Key];
                // An empty value means the entity has no parent and the entry stays "".
                if (f != "")
                {
                    // The parent name is resolved to its ID and passed with this entity's ID to
                    // GetForeignKey; from then on the entry holds that foreign key instead of the
                    // parent name. For example, with Properties.xml mapping "Order" to "Customer",
                    // entityNameList["Customer"] supplies the parent ID and foreignKeys["Order"]
                    // becomes the returned key.
                    foreignKeys[item.Key] = manager.GetForeignKey(entityNameList[f], item.Value, dbOperator);
                }
            }
        }
        //初始化配置文件
        private void PropertiesInit()
        {
            XmlReader propertiesXml = XmlReader.Create(templatesPath+"\\Functions\\"+templateGroup+"\\Properties.xml");
            pages = new List<string>();
            foreignKeys = new Dictionary<string, string>();
            // Read walks every node in document order, so page and DataEntity elements are picked
            // up wherever they appear in the file.
            while (propertiesXml.Read())
            {
                if (propertiesXml.LocalName == "page")
                {
                    // The page name is taken by position as the element's second attribute (index
                    // 1), so attribute order in Properties.xml matters.
                    propertiesXml.MoveToAttribute(1);
                    pages.Add(propertiesXml.Value);
                }
                if (propertiesXml.LocalName == "DataEntity")
                {
                    // The first attribute is the entity name and the second its parent entity
                    // name; a repeated entity name makes foreignKeys.Add throw.
                    propertiesXml.MoveToAttribute(0);
                    string dataEntityName = propertiesXml.Value;
                    propertiesXml.MoveToAttribute(1);
                    foreignKeys.Add(dataEntityName, propertiesXml.Value);
                }
            }
            propertiesXml.Close();
        }

        /// <summary>
        /// 根据指定路径重建文件，用于保存当前的文件，不修改配置
        /// </summary>
        /// <param name="path"></param>
        public string GetFileTextByPath(string path)
        {
            // Returns the file text unchanged; MakeFile uses it to copy the template HTML and
            // Properties.xml into storage.
            FileStream fsRead = File.OpenRead(path);// 创建文件流
            StreamReader srRead = new StreamReader(fsRead,Encoding.GetEncoding("gb2312"));// 创建读取流
            // The text is kept as it stands, line breaks included. The file is read as GB2312.
            string text = srRead.ReadToEnd();
            srRead.Close(); // 关闭读取
            return text;
        }
        /// <summary>
        /// 获得页对象
        /// </summary>
        public xPage GetPage(string templatePageName)
        {
            Helper helper = new Helper(this.configurationFile);
            //加载模板
            XmlDocument templateXmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external DTD or entity referenced by the template.
            templateXmlDoc.XmlResolver = null;
            templateXmlDoc.Load(templatesPath + "\\Functions\\" + templateGroup + "\\" + templatePageName + ".xml");
            //创建页对象
            xPage page = new xPage(templateXmlDoc);
            //装载页
            page.Load();
            // Page and object IDs are new GUIDs on every call, so regenerating a page gives it a
            // fresh set of IDs.
            page.ID = GetGuid();
            IObject iObj = null;
            // The names are copied before the loop, so the loop works on a snapshot and objects
            // added to page.Objects during it are not visited.
            IList<string> objNameList = new List<string>();
            foreach(string item in page.Objects.Keys)
            {
                objNameList.Add(item);
            }

            foreach (string item in objNameList)
            {
                //得到对象
                iObj = page.Objects[item];
                iObj.ID = GetGuid();
                // Objects of any other type only receive a new ID.
                switch (iObj.Type)
                {
                    //数据实体
                    case "DataEntity":
                        ((xDataEntity)iObj).EntityID = entityNameList[iObj.Name];
                        helper.CreateDataEntity((xDataEntity)iObj, entities, entityNameList);
                        // After CreateEntities the stored value is the resolved foreign key, or ""
                        // for an entity without a parent; names absent from Properties.xml leave
                        // ForeignKey untouched.
                        if (foreignKeys.ContainsKey(iObj.Name))
                        {
                            ((xDataEntity)iObj).ForeignKey = foreignKeys[iObj.Name];
                        }
                        break;
                    //表单
                    case "Form":
                        helper.CreateFormItems((xForm)iObj, entities, entityNameList);
                        break;
                    //表格
                    case "Grid":
                        helper.CreateGridItems((xGrid)iObj, entities, entityNameList);
                        break;
                    default:
                        break;
                }
            }
            //返回设计后的页
            return page;
        }
        /// <summary>
        /// 获得guid字符串
        /// </summary>
        private string GetGuid()
        {
            // Format "N" gives 32 hexadecimal digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }
        /// <summary>
        /// 获得表格列信息
        /// </summary>
        private void GetGridItems(XmlDocument doc, XmlNode node)
        {
        }
        /// <summary>
        /// 获得表单对象
        /// </summary>
        private void GetFormObject(XmlDocument doc, XmlNode node)
        {
        }
        /// <summary>
        /// 设置模板使用程序的配置
        /// </summary>
        public void MakeFile()
        {
            // Pages are saved in Properties.xml order. Each page is stored as generated XML plus
            // the template HTML twice, once as .html and once as the .html.standard snapshot, and
            // Properties.xml is copied last. Two pages therefore give 2 × 3 + 1 = 7 saves.
            int n = pages.Count;
            string pageName;
            string templatePath = templatesPath + "\\Functions\\" + templateGroup;
            string pageCode;
            for (int i = 0; i < n; i++)
            {
                pageName = pages[i];
                configurationFile.Save(businessId, pageName + ".xml", this.GetPage(pageName).PageXml);
                //页面布局
                pageCode= GetFileTextByPath(templatePath + "\\" +pageName + ".html");
                //页面布局
                configurationFile.Save(businessId,pageName + ".html",pageCode);
                //页面布局快照
                configurationFile.Save(businessId, pageName + ".html.standard", pageCode);

            }
            //页面配置
            configurationFile.Save(businessId,"Properties.xml",GetFileTextByPath(templatePath+"\\Properties.xml"));
        }
        /// <summary>
        /// 重建文件
        /// </summary>
        public void RemarkFile()
        {
            // Regenerates only the pages' .xml entries; the stored HTML and Properties.xml are
            // left as they are.
            int n = pages.Count;
            string pageName;
            string templatePath = templatesPath + "\\Functions\\" + templateGroup;
            for (int i = 0; i < n; i++)
            {
                pageName = pages[i];
                configurationFile.Save(businessId, pageName + ".xml", this.GetPage(pageName).PageXml);
            }
        }
    }
}
