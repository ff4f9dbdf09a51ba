/*
 * Represents a tree with an optional list of event objects. Init reads the base attributes and
 * resolves the comma-separated events names into xEvent objects through Page.CreateObject.
 * DependObjects and Xml turn the events back into a comma-separated list of names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 树
    /// </summary>
    public class xTree : xObject,IObject
    {
        public xTree()
        {
            // The event list exists from construction, so a tree without events serialises an
            // empty list.
            events = new List<xEvent>();
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The events attribute is optional; a missing or empty one leaves the list empty.
            if (node.Attributes["events"] != null)
            {
                string eventId = node.Attributes["events"].InnerText;
                if (eventId != "")
                {
                    string[] events = eventId.Split(',');
                    for (int i = 0, n = events.Length; i < n; i++)
                    {
                        // The cast throws InvalidCastException when a named object is not an
                        // xEvent.
                        this.events.Add((xEvent)Page.CreateObject(events[i]));
                    }
                }
            }
        }
        //事件列表
        private IList<xEvent> events = null;
        /// <summary>
        /// 获得或设置事件列表
        /// </summary>
        public IList<xEvent> Events
        {
            get { return this.events; }
            set { this.events = value; }
        }
        //获得对象依赖
        public override string DependObjects
        {
            get
            {
                return GetObjectsName(events);
            }
        }
        //类型
        private string type = "Tree";
        /// <summary>
        /// 类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        /// <summary>
        /// 获得Xml文件
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='Tree' ";

                //事件列表
                xml += "events=\"" + GetObjectsName(events)  + "\" ";
                xml += GetXml();
                xml += "/>";
                return xml;
            }
        }
        /// <summary>
        /// 获得对象列表名称
        /// </summary>
        public string GetObjectsName(IList<xEvent> objects)
        {
            // Events e1 and e2 give ",e1,e2", which becomes "e1,e2" after cutting the first comma;
            // no events gives "".
            string result = "";
            for (int i = 0, n = objects.Count; i < n; i++)
            {
                result += ","+objects[i].Name;
            }
            if(result != "")result = result.Substring(1);
            return result;
        }
    }
}
