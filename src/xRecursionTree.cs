/*
 * Represents a hierarchical tree that joins a data entity to an xTree object. Three field names
 * are required in the node, while the root value, root text, type field and folder type are
 * optional. Init resolves the dataEntity and tree names through Page.CreateObject. DependObjects
 * and Xml refer to both objects by name.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Security;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 层次树
    /// </summary>
    public class xRecursionTree : xObject,IObject
    {
        private string foreignKeyField;

        public string ForeignKeyField
        {
            get { return foreignKeyField; }
            set { foreignKeyField = value; }
        }
        private string primaryKeyField;

        public string PrimaryKeyField
        {
            get { return primaryKeyField; }
            set { primaryKeyField = value; }
        }
        private string displayField;

        public string DisplayField
        {
            get { return displayField; }
            set { displayField = value; }
        }
        //控件类型
        private string type = "RecursionTree";
        /// <summary>
        /// Used when the node has no rootNodeValue attribute.
        /// </summary>
        private string rootNodeValue = "0";
        /// <summary>
        /// 根节点值
        /// </summary>
        public string RootNodeValue
        {
            get { return rootNodeValue; }
            set { rootNodeValue = value; }
        }
        /// <summary>
        /// Used when the node has no rootNodeText attribute.
        /// </summary>
        private string rootNodeText = "root";
        /// <summary>
        /// 根节点文本
        /// </summary>
        public string RootNodeText
        {
            get { return rootNodeText; }
            set { rootNodeText = value; }
        }
        /// <summary>
        /// Stays null when the node has no typeField attribute; Xml then writes typeField=''
        /// because a null string concatenates as empty.
        /// </summary>
        private string typeField = null;
        /// <summary>
        /// 类型值字段
        /// </summary>
        public string TypeField
        {
            get { return typeField; }
            set { typeField = value; }
        }
        /// <summary>
        /// Like typeField, it stays null when absent and is written as an empty attribute.
        /// </summary>
        private string folderType = null;

        public string FolderType
        {
            get { return folderType; }
            set { folderType = value; }
        }
        //数据实体
        private xDataEntity dataEntity = null;
        /// <summary>
        /// 数据实体
        /// </summary>
        public xDataEntity DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }
        //对象xml属性
        private xTree tree = null;
        /// <summary>
        /// 树结构
        /// </summary>
        public xTree Tree
        {
            get { return tree; }
            set { tree = value; }
        }

        public xRecursionTree() { }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The optional attributes keep their defaults when absent; assigning through
            // RootNodeText has the same effect as setting the field directly.
            if (node.Attributes["rootNodeValue"] != null) rootNodeValue = node.Attributes["rootNodeValue"].InnerText;
            if (node.Attributes["rootNodeText"] != null) this.RootNodeText = node.Attributes["rootNodeText"].InnerText;
            // These three attributes are required, and a missing one throws
            // NullReferenceException.
            primaryKeyField = node.Attributes["primaryKeyField"].InnerText;
            foreignKeyField = node.Attributes["foreignKeyField"].InnerText;
            displayField = node.Attributes["displayField"].InnerText;
            if (node.Attributes["typeField"] != null) typeField = node.Attributes["typeField"].InnerText;
            if (node.Attributes["folderType"] != null) folderType = node.Attributes["folderType"].InnerText;
            // Both casts throw InvalidCastException when the named object has another type.
            dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
            tree = (xTree)Page.CreateObject(node.Attributes["tree"].InnerText);
        }
        public override string DependObjects
        {
            get
            {
                // The dependency order is the tree first, then the data entity.
                return tree.Name + "," + dataEntity.Name;
            }
        }
        /// <summary>
        /// 类型
        /// </summary>
        [ReadOnly(true), DisplayName("控件类型")]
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
                // Values other than the root text are concatenated without escaping, so an
                // apostrophe in one of them would break the single-quoted attribute.
                string xml = "<obj ";
                xml += "type='RecursionTree' ";
                xml += GetXml();
                xml += "rootNodeValue='" + rootNodeValue + "' ";
                xml += "rootNodeText='" + SecurityElement.Escape(rootNodeText) + "' ";
                xml += "primaryKeyField='" + primaryKeyField + "' ";
                xml += "foreignKeyField='" + foreignKeyField + "' ";
                xml += "displayField='" + displayField + "' ";
                xml += "typeField='" + typeField + "' ";
                xml += "folderType='" + folderType + "' ";

                //数据实体节点
                xml += "dataEntity='" + dataEntity.Name + "' ";
                //树结构
                xml += "tree='" + tree.Name + "' ";

                xml += " />";
                return xml;
            }
        }
    }
}
