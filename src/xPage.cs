/*
 * Holds one page configuration. It parses the page XML, turns each obj element into a typed
 * object, caches the objects by name and writes them back as page XML. Load must run first,
 * because it creates the dictionary that CreateObject, AllObjects and the lookup helpers use.
 * Objects find each other through CreateObject, which builds a referenced obj element on demand
 * and caches it, so each name maps to one instance. PageXml collects objects through AllObjects,
 * then joins their Xml. AllObjects first removes objects that have a CreatorName, calls
 * CreateObjects where asked and orders every object after its dependencies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Xml;
using System.Reflection;
using altaTec.XmlConfiguration;
using System.ComponentModel;
using System.Drawing.Design;
using altaTec.Data;
using altaTec.DAL;
using System.Windows.Forms;
using System.Design;
using System.Security;
namespace altaTec.XmlConfiguration
{
    public class xPage
    {
        string xmlPath;

        string name;
        string id;
        string description;
        private Dictionary<string, IObject> objects = null;
        private XmlDocument xmlDoc = null;
        /// <summary>
        /// Parses right away, so malformed XML throws XmlException here, before Load runs.
        /// </summary>
        public xPage(string xml)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
        }
        public xPage(XmlDocument doc)
        {
            xmlDoc = doc;
        }
        public xPage()
        {

        }
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set { name = value; }

        }
        [ReadOnly(true)]
        public string ID
        {
            get { return id; }
            set { id = value; }

        }
        [DisplayName("描述")]
        public string Despription
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Filled on the first read of RootObjects and then returned unchanged on later reads.
        /// </summary>
        IList<IObject> rootObjects = null;
        string uiMode = null;
        string customUITo = null;
        [TypeConverter(typeof(CustomUIStringEditor))]
        [ReadOnly(false),
        DisplayName("界面模式"),
        Editor(typeof(CustomUIEditor), typeof(UITypeEditor)),
        ]
        public string UIMode
        {
            get
            {
                return uiMode;
            }
            set
            {
                uiMode = value;
            }
        }
        public string CustomUITo
        {
            get
            {
                return customUITo;
            }
            set
            {
                customUITo = value;
            }
        }
        /// <summary>
        /// Builds every top-level obj element into a typed object. A root with no obj child gives
        /// an empty page.
        /// </summary>
        public void Load()
        {
            this.objects = new Dictionary<string, IObject>();
            
            // GetAttribute returns "" for a missing attribute, so these four fields are not null
            // after Load.
            this.id = xmlDoc.DocumentElement.GetAttribute("id");
            this.description = xmlDoc.DocumentElement.GetAttribute("description");
            this.uiMode = xmlDoc.DocumentElement.GetAttribute("uiMode");
            this.customUITo = xmlDoc.DocumentElement.GetAttribute("customUITo");
            XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("obj");
            XmlNode node = nodes[0];

            IObject obj = null;
            string type = node == null ? null : node.Attributes["type"].InnerText;
            while (node != null)
            {
                // The ContainsKey check skips obj elements that are already built. These are
                // repeats of an earlier name, or objects an earlier Init created through
                // CreateObject, such as a grid referenced before its own element.
                if (node.Name == "obj" && !objects.ContainsKey(node.Attributes["name"].InnerText))
                {
                    type = node.Attributes["type"].InnerText;
                    obj = GetObject(type);
                    // Init runs before the object itself is cached, so any objects it looks up
                    // through CreateObject are added to the dictionary first.
                    obj.Init(node);
                    objects.Add(obj.Name, obj);
                }

                // Walks siblings, not the selected list; comments and other elements among them
                // are skipped.
                node = node.NextSibling;
            }
        }

        public IObject CreateObject(string objectName)
        {
            IObject obj = null;
            // Example: a second request for "grid1" returns the instance built by the first.
            if (objects.ContainsKey(objectName))
            {
                obj = objects[objectName];
            }
            else
            {
                // The XPath picks the first obj child with that name. For an unknown name, node is
                // null and the next line throws NullReferenceException.
                XmlNode node = xmlDoc.DocumentElement.SelectSingleNode("obj[@name='" + objectName + "']");
                string type = node.Attributes["type"].InnerText;
                obj = GetObject(type);
                obj.Init(node);
                objects.Add(obj.Name, obj);
            }

            return obj;
        }
        /// <summary>
        /// Works depth first: each name in DependObjects is added, with its own dependencies,
        /// before the object itself. Example: a panel whose DependObjects is "g1,tb1" adds g1, then
        /// tb1, then the panel. Empty entries, as from "", are skipped. A name that is not in
        /// objects throws KeyNotFoundException.
        /// </summary>
        public void AddOrderObjects(IDictionary<string, IObject> orderObjects, IObject obj)
        {
            string[] depends = obj.DependObjects.Split(',');
            for (int i = 0, j = depends.Length; i < j; i++)
            {
                if (depends[i] != "")
                    AddOrderObjects(orderObjects, objects[depends[i]]);
            }
            // This check stops an object reached from several dependents from being added twice.
            if (!orderObjects.ContainsKey(obj.Name))
                orderObjects.Add(obj.Name, obj);
        }

        /// <summary>
        /// 所有对象列表
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, IObject> AllObjects
        {
            get
            {
                IDictionary<string, IObject> orderObjects = new Dictionary<string, IObject>();

                IList<string> toRemove = new List<string>();
                foreach (string key in objects.Keys)
                {
                    // The keys are collected before removal because changing a dictionary while
                    // enumerating its Keys throws InvalidOperationException. The entries are
                    // removed from the cache itself, not just from the result.
                    if (objects[key].CreatorName != null)
                        toRemove.Add(key);
                }
                for(int i = 0,j = toRemove.Count;i<j;i++)
                {
                    objects.Remove(toRemove[i]);
                }


                //自动创建子控件
                toRemove = new List<string>();
                // The keys are gathered first so that CreateObjects runs outside the enumeration
                // of objects.
                foreach (string key in objects.Keys)
                {
                    if (objects[key].HasObjects)
                        toRemove.Add(key);
                }
                for (int i = 0, j = toRemove.Count; i < j; i++)
                {
                    objects[toRemove[i]].CreateObjects();
                }


                //排序对象
                foreach (string key in objects.Keys)
                {
                    AddOrderObjects(orderObjects, objects[key]);
                }

                return orderObjects;
            }
        }

        /// <summary>
        /// 获取Page对应的配置文档
        /// </summary>
        public string PageXml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                StringBuilder sbuilder = new StringBuilder();
                sbuilder.Append("<?xml version='1.0' encoding='utf-8'?>");
                // Each root attribute is escaped so that quotes or ampersands in a value keep the
                // single-quoted attributes well formed.
                sbuilder.Append("<page id='" + SecurityElement.Escape(id) + "' uiMode='" + SecurityElement.Escape(uiMode) + "'");
                sbuilder.Append(" customUITo='" + SecurityElement.Escape(customUITo) + "'");
                sbuilder.Append(" description='" + SecurityElement.Escape(description) + "'>");


                // Reading AllObjects changes the cache, so each PageXml call removes created
                // objects again and reruns CreateObjects.
                IDictionary<string, IObject> allObjects = AllObjects;

                foreach (string key in allObjects.Keys)
                {
                    sbuilder.Append(allObjects[key].Xml);
                }
                sbuilder.Append(@"</page>");
                return sbuilder.ToString();
            }
        }
        [Browsable(false)]
        public IList<IObject> RootObjects
        {
            get
            {
                if (rootObjects == null)
                {
                    rootObjects = new List<IObject>();
                    IObject obj = null;
                    foreach (KeyValuePair<string, IObject> pair in objects)
                    {
                        obj = objects[pair.Key];
                        // Objects whose ParentName is null count as roots.
                        if (obj.ParentName == null)
                        {
                            rootObjects.Add(obj);
                        }
                    }
                }
                return rootObjects;
            }
        }

        public IList<IObject> GetChildObjects(string objectName)
        {
            IList<IObject> objs = new List<IObject>();
            IObject obj = null;

            foreach (KeyValuePair<string, IObject> pair in objects)
            {
                obj = objects[pair.Key];
                // Strings compare by value here. Passing null returns the root objects, the same
                // ones RootObjects lists.
                if (obj.ParentName == objectName)
                {
                    objs.Add(obj);
                }
            }

            return objs;
        }
        [Browsable(false)]
        public string XmlPath
        {
            set { xmlPath = value; }
        }
        [Browsable(false)]
        public IDictionary<string, IObject> Objects
        {
            get
            {
                return objects;
            }
        }
        public IObject GetObject(string objectType)
        {
            // Builds the class name from the type by convention: "GridPanel" becomes
            // altaTec.XmlConfiguration.xGridPanel. For an unknown type, CreateInstance returns
            // null and the line that sets Page throws.
            string s = "altaTec.XmlConfiguration.x" + objectType;
            Assembly assembly = System.Reflection.Assembly.Load("altaTec.XmlConfiguration");
            IObject o = (IObject)assembly.CreateInstance(s);
            // Page is set before any Init call, because Init implementations call
            // Page.CreateObject.
            o.Page = this;
            return o;
        }

        /// <summary>
        /// Joins names with commas, for example "a,b"; an empty list gives "".
        /// </summary>
        public string GetObjectsName(IList<IObject> objects)
        {
            string str = "";
            for (int i = 0, j = objects.Count; i < j; i++)
            {
                str += "," + objects[i].Name;
            }
            if (str != "") str = str.Substring(1);
            return str;
        }
        public IList<IObject> GetObjectsByName(string name)
        {
            IList<IObject> list = new List<IObject>();
            // An empty string gives an empty list. Otherwise each comma-separated name is looked
            // up or built through CreateObject, the reverse of GetObjectsName; for example, "a,b"
            // gives two objects. Names are not trimmed.
            if (name != "")
            {
                string[] names = name.Split(',');
                for (int i = 0, j = names.Length; i < j; i++)
                {
                    list.Add(this.CreateObject(names[i]));
                }
            }
            return list;
        }
    }
}
