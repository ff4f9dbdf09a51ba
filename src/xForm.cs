/*
 * Represents a form bound to one data entity with a list of item objects. Init reads the base
 * attributes, then resolves the dataEntity name and the comma-separated items names into objects
 * through Page.CreateObject. DependObjects and Xml turn those objects back into names, and the Xml
 * output is the attribute set that Init reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 表单
    /// </summary>
    public class xForm : xObject,IObject
    {
        public xForm() { }
        //数据实体
        private xDataEntity dataEntity;
        /// <summary>
        /// 数据实体
        /// </summary>
        [Browsable(false)]
        public xDataEntity DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }
        private string itemsType;
        /// <summary>
        /// 行布局方式
        /// </summary>
        [ReadOnly(true)]
        public string ItemsType
        {
            get { return itemsType; }
            set{itemsType = value;}
        }
        private IList<IObject> items = new List<IObject>();
        /// <summary>
        /// 表单元素
        /// </summary>
        [Browsable(false)]
        public IList<IObject> Items
        {
            get { return items; }
            set { items = value; }
        }
        //控件类型
        private string type = "Form";
        /// <summary>
        /// 控件类型
        /// </summary>
        [DisplayName("控件类型"), ReadOnly(true)]
        public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// Kept as text so Xml writes it verbatim; it stays "false" when the node has no autoSubmit
        /// attribute.
        /// </summary>
        private string autoSubmit = "false";
        /// <summary>
        /// Only the exact text "true" reads as true, so a stored "True" gives false.
        /// </summary>
        public bool AutoSubmit
        {
            get { return autoSubmit == "true"; }
            set { autoSubmit = value ? "true" : "false"; }
        }

        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The cast throws InvalidCastException when the named object is not an xDataEntity.
            dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
            itemsType = node.Attributes["itemsType"].InnerText;
            if (node.Attributes["autoSubmit"] != null) autoSubmit = node.Attributes["autoSubmit"].InnerText;
            // The items attribute is required; an empty value leaves the form with no items.
            string itemsID = node.Attributes["items"].InnerText;
            if (itemsID != "")
            {
                // Names are split on commas with no trimming, so "a, b" asks for the objects "a"
                // and " b".
                string[] items = itemsID.Split(',');
                int n = items.Length;
                for (int i = 0; i < n; i++)
                {
                    this.items.Add(Page.CreateObject(items[i]));
                }
            }
        }
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // Lists the item names first and the data entity name last.
                return Page.GetObjectsName(this.items) + "," + dataEntity.Name;
            }
        }
        /// <summary>
        /// 获得对象Xml
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='Form' ";
                xml += GetXml();
                xml += "autoSubmit='" + autoSubmit + "' ";
                xml += "dataEntity='" + dataEntity.Name + "' ";
                xml += "itemsType='" + this.itemsType + "' ";
                xml += "items='" + Page.GetObjectsName(items) + "' ";
                xml += "/>";
                return xml;
            }
        }
    }
}
