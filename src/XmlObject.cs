/*
 * Holds configuration objects that describe a page's controls, data sets, scripts and grids, each
 * read from an XmlNode by Init and written back as XML text. xObject holds the shared attributes,
 * and GetXml emits them as a fragment of attributes that each subclass's Xml property wraps in an
 * obj element with its own type attribute. Subclasses call base.Init first, read their own
 * attributes, and resolve objects they refer to by name through Page.CreateObject, so Page must be
 * set before Init runs. References to other objects are saved as names, often comma-separated, and
 * DependObjects reports those same names. Boolean settings are kept as "true"/"false" strings so
 * they are written back exactly as they were read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using altaTec.Design;
using System.Drawing.Design;
using System.Security;
namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 多表树型结构可配置层对象
    /// </summary>
    public class xMultiTableTreeLayer
    {
        /// <summary>
        /// Three field names for one tree layer, picked in a designer through xDataFieldEditor; the
        /// setters store any string and do not check it against DataEntity's fields.
        /// </summary>
        private string displayField;
        /// <summary>
        /// 显示字段
        /// </summary>
        [Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]
        [DisplayName("显示字段")]
        public string DisplayField
        {
            get { return displayField; }
            set { displayField = value; }
        }
        private string foreignKeyField;
        /// <summary>
        /// 主键字段
        /// </summary>
        [Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]
        [DisplayName("主键字段")]
        public string PrimaryKeyField
        {
            get { return primaryKeyField; }
            set { primaryKeyField = value; }
        }
        private string primaryKeyField;
        /// <summary>
        /// 上级外键字段
        /// </summary>
        [Editor(typeof(xDataFieldEditor), typeof(UITypeEditor))]
        [DisplayName("外键字段")]
        public string ForeignKeyField
        {
            get { return foreignKeyField; }
            set { foreignKeyField = value; }
        }

        /// <summary>
        /// Data set whose fields the three names above are meant to come from; it is a plain
        /// reference with no loading of its own.
        /// </summary>
        private xDataEntity dataEntity;
        public xDataEntity DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }
    }
    
    /// <summary>
    /// 对象基类
    /// </summary>
    public class xObject
    {
        /// <summary>
        /// Flag-like settings are kept as strings rather than bools; the bool properties below
        /// convert them, and only the exact lowercase "true" reads as true, so "True" or "1" counts
        /// as false.
        /// </summary>
        private string name;
        private string id;
        private string description;
        private string parentName;
        private string allowModify;
        private xPage page;
        private object tag;
        /// <summary>
        /// These defaults are what Init keeps when the optional attribute is missing and what
        /// GetXml leaves out, so an object at its defaults writes nothing for them and reads back
        /// the same.
        /// </summary>
        private string renderTo = "";
        private string isRender = "false";
        private string disabled = "false";
        /// <summary>
        /// Null means no creator; GetXml omits the attribute in that case, and Init leaves it null
        /// when the attribute is absent.
        /// </summary>
        private string creatorName = null;
        
        /// <summary>
        /// Filled lazily by ChildObjects from the page and kept afterwards.
        /// </summary>
        private IList<IObject> childObjects = null;
        public xObject() 
        {
        }

        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public virtual void Init(XmlNode node)
        {
            // name, id, allowModify and description are required: indexing a missing attribute
            // yields null, and reading InnerText on it throws, which the catch below turns into a
            // new exception.
            try
            {
                name = node.Attributes["name"].InnerText;
                id = node.Attributes["id"].InnerText;
                allowModify = node.Attributes["allowModify"].InnerText;
                description = node.Attributes["description"].InnerText;
                // parentName is optional and stored as "" when absent; the ParentName property
                // turns "" back into null for callers.
                parentName = (node.Attributes["parentName"] == null) ? "" : node.Attributes["parentName"].InnerText;
                isRender = node.Attributes["isRender"] == null ? "false" : node.Attributes["isRender"].InnerText;
                if (node.Attributes["disabled"] != null)
                    disabled = node.Attributes["disabled"].InnerText;
                if (node.Attributes["renderTo"] != null)
                    renderTo = node.Attributes["renderTo"].InnerText;
                if (node.Attributes["creatorName"] != null)
                    creatorName = node.Attributes["creatorName"].InnerText;

            }
            catch (Exception e)
            {
                // The message is prefixed with whatever name holds at this point, so if the name
                // attribute itself is missing the prefix is the previous value, null for a fresh
                // object, and only ":error," plus the original message remains.
                throw new Exception(name + ":error," + e.Message);
            }
        }
        /// <summary>
        /// 是否呈现到Smart.UI.Sync.Page中
        /// </summary>
        public bool IsRender
        {
            // Setting IsRender to false stores "false", which GetXml then omits, matching Init's
            // default when isRender is absent.
            get { return isRender == "true"; }
            set { isRender = value ? "true" : "false"; }
        }

        public bool Disabled
        {
            get { return disabled == "true"; }
            set { disabled = value ? "true" : "false"; }
        }


        /// <summary>
        /// Tag属性，可扩展信息
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        /// <summary>
        /// 呈现到某个对象中
        /// </summary>
        public string RenderTo
        {
            get { return renderTo; }
            set { renderTo = value; }
        }
        /// <summary>
        /// 是否允许编辑
        /// </summary>
        [Browsable(false)]
        public bool AllowModify
        {
            get
            {
                // allowModify stays null until Init or the setter runs, and null compares unequal
                // to "true", so the getter returns false.
                return allowModify == "true";
            }
            set
            {
                allowModify = value ? "true" : "false";
            }
        }
        /// <summary>
        ///  相关的对象名称列表,多个名称之间使用'，'分开
        /// 当本对象被删除时，相关的对象名称列表必须存在（例如：查询表单中的条件编辑器）
        /// </summary>
        [Browsable(false)]
        public virtual string DependObjects
        {
            // The base object depends on nothing; subclasses override this to return the
            // comma-separated names of the objects they reference.
            get { return ""; }
        }
        /// <summary>
        /// 对象名称
        /// </summary>
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 对象描述
        /// </summary>
        [DisplayName("描述")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// 获取某个父对象的所有子对象
        /// </summary>
        [Browsable(false)]
        public IList<IObject> ChildObjects
        {
            get
            {
                // The list is fetched from page once, on first read, using the current name; later
                // renames or page changes are not reflected, and page must be set by then.
                if (childObjects == null)
                {
                    childObjects = page.GetChildObjects(name);
                }
                return childObjects;
            }
        }

        /// <summary>
        /// 对象ID
        /// </summary>
        [ReadOnly(true)]
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 所属页面对象
        /// </summary>
        [Browsable(false)]
        public xPage Page
        {
            get { return page; }
            set { page = value; }
        }
        /// <summary>
        /// 父对象名称
        /// </summary>
        [Browsable(false)]
        public string ParentName
        {
            // Stored as "" and exposed as null, so assigning null or "" both end up as
            // parentName='' in GetXml.
            get { return parentName==""? null:parentName; }
            set { parentName = value == null ? "" : value; }
        }



        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public virtual string GetXml()
        {
            // Builds only an attribute list, each item followed by a space, for a subclass to
            // place inside its own element; values are wrapped in single quotes, so a value
            // holding a quote character would end the attribute early.
            string text = "name='" + name + "' ";
            text += "id='" + id + "' ";
            // Only description goes through SecurityElement.Escape, which turns characters such as
            // <, &, and quotes into entities; the other values are written as they are.
            text += "description='" + SecurityElement.Escape(description) + "' ";
            text += "allowModify='" + allowModify + "' ";
            text += "parentName='" + parentName + "' ";
            // Optional attributes are written only when they differ from the defaults Init uses,
            // so a round trip keeps the same values.
            if (renderTo != "")
                text += "renderTo='" + renderTo + "' ";
            if (isRender == "true")
                text += "isRender='true' ";
            if (creatorName != null)
                text += "creatorName='" + creatorName + "' ";
            if (disabled == "true") text += "disabled='true' ";
            return text;
        }

        /// <summary>
        /// 创建子对象
        /// </summary>
        [Browsable(false)]
        public virtual void CreateObjects()
        {

        }
        /// <summary>
        /// 是否拥有子对象
        /// </summary>
        [Browsable(false)]
        public virtual bool HasObjects
        {
            // Only subclasses that create helper objects in CreateObjects return true here.
            get { return false; }
        }
        /// <summary>
        /// 创建者
        /// </summary>
        public string CreatorName
        {
            get { return creatorName; }
            set { creatorName = value; }
        }
    }
    /// <summary>
    /// 界面控件基类
    /// </summary>
    public class xControl:xObject
    {
        private string label;
        private string field;
        private string width;
        private string labelWidth;
        private string height;
        private string style;
        private xDataEntity dataEntity;
        private string hasTextField="false";
        private string valueLinkage = null;
        public xControl()
        {
        }
        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public override void Init(XmlNode node)
        {
            // Base attributes are read first, inside base's try block; the reads here are outside
            // it, so a missing control attribute throws the plain exception from InnerText without
            // the name prefix.
            base.Init(node);
            // label, field, width, labelWidth, height, dataEntity and style are all required; only
            // hasTextField and valueLinkage may be absent.
            label = node.Attributes["label"].InnerText;
            field = node.Attributes["field"].InnerText;
            width = node.Attributes["width"].InnerText;
            labelWidth = node.Attributes["labelWidth"].InnerText;
            height = node.Attributes["height"].InnerText;
            // The data entity is resolved by name through the page, which is why Page must be
            // assigned before Init.
            dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
            style = node.Attributes["style"].InnerText;
            // Absent hasTextField keeps "false"; absent valueLinkage keeps null, which GetXml then
            // omits.
            if (node.Attributes["hasTextField"] != null)
                hasTextField = node.Attributes["hasTextField"].InnerText;
            if (node.Attributes["valueLinkage"] != null)
                valueLinkage = node.Attributes["valueLinkage"].InnerText;
        }
        /// <summary>
        /// 宽度
        /// </summary>
        [Category("布局")]
        public string Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        /// <summary>
        /// 标示宽度
        /// </summary>
        [Category("布局")]
        public string LabelWidth
        {
            get
            {
                return labelWidth;
            }
            set
            {
                labelWidth = value;
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        [Category("布局")]
        public string Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        /// <summary>
        /// 取值联动
        /// </summary>
        [DisplayName("取值联动")]
        public string ValueLinkage
        {
            get
            {
                return valueLinkage;
            }
            set
            {
                valueLinkage = value;
            }
        }
        /// <summary>
        ///绑定数据集对象
        /// </summary>
        public xDataEntity DataEntity
        {
            get
            {
                return dataEntity;
            }
            set
            {
                dataEntity = value;
            }
        }
        /// <summary>
        /// 控件样式
        /// </summary>
        public string Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
            }
        }
        /// <summary>
        /// 编辑框后是否加括展文本框
        /// </summary>
        public bool HasTextField
        {
            get
            {
                // Only the exact string "true" counts; the getter does not trim or ignore case.
                return hasTextField == "true" ;
            }
            set
            {
                hasTextField = value ? "true" : "false";
            }
        }


        /// <summary>
        /// 标题
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }
        /// <summary>
        /// 绑定的字段(在数据集上的字段名称)
        /// </summary>
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        public override string GetXml()
        {
            // Extends the base attribute list; label is escaped like description, the other values
            // are written as they are.
            string text = base.GetXml();
            text += "label='" + SecurityElement.Escape(Label) + "' ";
            text += "field='" + Field + "' ";
            text += "width='" + width + "' ";
            text += "height='" + height + "' ";
            text += "labelWidth='" + labelWidth + "' ";
            // DataEntity.Name is read without a null check, so a control must have a data entity
            // assigned before it is saved.
            text += "dataEntity='" + DataEntity.Name + "' ";
            text += "style='" + style + "' ";
            text += "hasTextField='" + hasTextField + "' ";
            if(valueLinkage!=null)
                text += "valueLinkage='" + valueLinkage + "' ";
            return text;
        }

    }
    /// <summary>
    /// 字典下拉树型框
    /// </summary>
    public class xRecursionTreeDropDown : xControl, IControl
    {
        /// <summary>
        /// Type name reported for this control; Xml writes the same literal into its type
        /// attribute.
        /// </summary>
        private string type = "RecursionTreeDropDown";
        private xPanel treePanel = null;
        private xRecursionTree treeController = null;
        /// <summary>
        /// Default popup size used when boxWidth or boxHeight is empty in the XML.
        /// </summary>
        private string boxWidth = "500";
        private string boxHeight = "400";
        private string hasIframe = "false";
        public xRecursionTreeDropDown()
        {    
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // XmlElement.GetAttribute returns "" for a missing attribute, so the panel and
            // controller are optional, while the indexer used below requires the attribute to
            // exist.
            if (((XmlElement)node).GetAttribute("treePanel") != "")
                treePanel = (xPanel)Page.CreateObject(node.Attributes["treePanel"].InnerText);
            if (((XmlElement)node).GetAttribute("treeController") != "")
                treeController = (xRecursionTree)Page.CreateObject(node.Attributes["treeController"].InnerText);
            // boxHeight and boxWidth must be present as attributes, but an empty value keeps the
            // 400 and 500 defaults; for example boxWidth='' with boxHeight='300' gives a 500 by
            // 300 box.
            if (node.Attributes["boxHeight"].InnerText != "")
                boxHeight = node.Attributes["boxHeight"].InnerText;
            if (node.Attributes["boxWidth"].InnerText != "")
                boxWidth = node.Attributes["boxWidth"].InnerText;
            // hasIframe is optional and stays "false" when absent.
            if (node.Attributes["hasIframe"] != null)
                hasIframe = node.Attributes["hasIframe"].InnerText;
        }
        public override string DependObjects
        {
            get
            {
                // Reports the panel so it is kept while this drop-down exists; empty when there is
                // none.
                return treePanel == null ? "" : treePanel.Name;
            }
        }

        /// <summary>
        /// 是否显示加载过程
        /// </summary>
        public bool HasIframe
        {
            get
            {
                // Only the exact string "true" turns on the loading display.
                return hasIframe == "true";
            }
            set
            {
                hasIframe =value?"true": "false";
            }
        }
 
        /// <summary>
        ///相关面板
        /// </summary>
        public xPanel TreePanel
        {
            get
            {
                return treePanel;
            }
            set
            {
                treePanel = value;
            }
        }
        /// <summary>
        /// 相关树形结构
        /// </summary>
        public xRecursionTree TreeController
        {
            get
            {
                return treeController;
            }
            set
            {
                treeController = value;
            }
        }
        /// <summary>
        ///弹出面板高度
        /// </summary>
        public string BoxHeight
        {
            get
            {
                return boxHeight;
            }
            set
            {
                boxHeight = value;
            }
        }
        /// <summary>
        /// 弹出面板宽度
        /// </summary>
        public string BoxWidth
        {
            get
            {
                return boxWidth;
            }
            set
            {
                boxWidth = value;
            }
        }
        public string Type
        {
            get
            {
                return type;
            }
        }
        #region IControl 成员

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            get {
                // The type attribute comes first so the reader can tell which class to build;
                // base.GetXml then adds the shared and control attributes before the drop-down's
                // own.
                string text = "<obj ";
                text += "type='RecursionTreeDropDown' ";
                text += base.GetXml();
                // An absent panel or controller is written as an empty attribute, which Init reads
                // back as none.
                text += "treePanel='" + (treePanel == null ? "" : treePanel.Name) + "' ";
                text += "treeController='" + (treeController == null ? "" : treeController.Name) + "' ";
                text += "boxWidth='" + boxWidth + "' ";
                text += "boxHeight='" + boxHeight + "' ";
                // hasIframe is always written, even when "false", unlike the optional attributes
                // in the base classes.
                text += "hasIframe='"+hasIframe+"' ";
                text += " />";
                return text; 
            }
        }

        #endregion


    }
    /// <summary>
    /// 脚本
    /// </summary>
    public class xScript : xObject, IObject
    {
        /// <summary>
        /// The script body kept as plain text; it is not parsed here.
        /// </summary>
        private string code;
        private string type = "Script";
        public xScript()
        {
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // InnerText joins all text under the node, so the CDATA section written by Xml comes
            // back as the original code.
            code = node.InnerText;
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        #region IObject 成员

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Xml
        {
            get { 
                string xml="<obj ";
                xml += "type='Script' ";
                xml += base.GetXml();
                // The code goes inside CDATA, so characters such as < and & need no escaping. A
                // "]]>" in the code is split over two sections.
                xml+="><![CDATA[" + Common.EscapeCData(code) + "]]></obj>";
                return xml; 
            }
        }

        #endregion
    }
    /// <summary>
    /// 数据集
    /// </summary>
    public class xDataEntity:xObject, IObject
    {
        /// <summary>
        /// Public list filled by Init from the columns children; Xml writes the entries back in the
        /// same order, and GetField searches it.
        /// </summary>
        public IList<xDataField> Fields=new List<xDataField>();
        private string pageSize;
        private string primaryKey;
        /// <summary>
        /// Empty string when the data set has no master-detail link; Init replaces it with the
        /// required foreignKey attribute.
        /// </summary>
        private string foreignKey="";//外键（主从表关系）
        private string url;
        private string entityID;
        private string dataSourceID;
        private string autoLoad = "false";
        private string type="DataEntity";
        private IList<xEvent> events=null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public xDataEntity()
        {
            events = new List<xEvent>();

        }
        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public override void Init(XmlNode node)
        {
            base.Init(node);

            // autoLoad, pageSize, primaryKey, foreignKey, url, entityID and events are required;
            // dataSourceID alone is optional.
            autoLoad = node.Attributes["autoLoad"].InnerText;
            pageSize = node.Attributes["pageSize"].InnerText;
            primaryKey = node.Attributes["primaryKey"].InnerText;
            foreignKey = node.Attributes["foreignKey"].InnerText;
            url = node.Attributes["url"].InnerText;
            entityID = node.Attributes["entityID"].InnerText;
            // SelectNodes("columns") matches direct children named columns, and its count sets how
            // many field nodes are read below.
            XmlNodeList list=node.SelectNodes("columns");
            // dataSourceID defaults to "0" when absent.
            dataSourceID = node.Attributes["dataSourceID"] == null ? "0" : node.Attributes["dataSourceID"].InnerText;
            int count = list.Count;
            xDataField f = null;
            // Starts at the first columns child and steps by NextSibling once per columns node
            // found, so the columns elements need to sit next to each other; with none found the
            // loop does not run and list[0] is never used.
            XmlNode n = list[0];
            for(int i=0;i<count;i++)
            {
                f = new xDataField();
                f.Init(n);
                Fields.Add(f);
                n = n.NextSibling;
            }
            // Event names are split on commas and each is resolved through the page as is, with no
            // trimming, so "a, b" asks for " b".
            string eventNames=node.Attributes["events"].InnerText;
            if (eventNames != "")
            {
                string[] eventName=eventNames.Split(',');
                count = eventName.Length;
                for (int i = 0; i < count; i++)
                {
                    events.Add((xEvent)Page.CreateObject(eventName[i]));
                }
            }
        }

        /// <summary>
        ///  相关的对象名称列表,多个名称之间使用'，'分开
        /// 当本对象被删除时，相关的对象名称列表必须存在（例如：查询表单中的条件编辑器）
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // The data set's dependencies are its events, for example "onLoad,onSave" for two
                // events with those names.
                return GetObjectsName(events);
            }
        }


        /// <summary>
        /// 对象类型
        /// </summary>
        [ReadOnly(true)]
        public string Type
        {
            get { return type; }
        }
        /// <summary>
        /// 事件集合
        /// </summary>
        [ReadOnly(true)]
        public IList<xEvent> Events
        {
            get { return events; }
            set { events = value; }
        }
        /// <summary>
        /// 数据源ID(0标示业务数据库中的数据,>0标示视图数据库中的数据)
        /// </summary>
        public string DataSourceID
        {
            get { return dataSourceID; }
            set { dataSourceID = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("主键")]
        public string PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        /// <summary>
        /// 外键字段
        /// </summary>
        [DisplayName("外键")]
        [ReadOnly(true)]
        public string ForeignKey
        {
            get
            {
                return foreignKey;
            }
            set
            {
                foreignKey = value;
            }
        }
        /// <summary>
        /// 操作路径
        /// </summary>
        [ReadOnly(true)]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 实体ID号
        /// </summary>
        [ReadOnly(true)]
        public string EntityID
        {
            get { return entityID; }
            set{entityID=value;}
        }
        /// <summary>
        /// 分页大小
        /// </summary>
        public int PageSize
        {
            // pageSize is parsed on each read: a non-numeric string makes int.Parse throw
            // FormatException, and a null value, before Init or a set, throws
            // ArgumentNullException.
            get { return int.Parse(pageSize); }
            set { pageSize=value.ToString(); }
        }
        /// <summary>
        /// 获取xField
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public xDataField GetField(string fieldName)
        {
            // Linear search that returns the first field whose name matches exactly, case
            // included, or null when none does.
            int count = this.Fields.Count;
            xDataField field = null;
            for (int i = 0; i < count; i++)
            {
                if (Fields[i].Name == fieldName) {
                    field = Fields[i];
                    break;
                }
            }
            return field;
        }
        /// <summary>
        /// 自动加载
        /// </summary>
        [Browsable(false)]
        public bool AutoLoad
        {
            get
            {
                return autoLoad == "true";
            }
            set
            {
                autoLoad = value ? "true" : "false";
            }
        }
        #region IObject 成员

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Xml
        {
            get { 
                string xml="<obj ";
                // This element uses double-quoted attributes while base.GetXml uses single quotes;
                // both forms are valid XML.
                xml+="type=\"DataEntity\" ";
                xml+=base.GetXml();
                xml+="autoLoad=\"" + autoLoad + "\" ";
                xml += "primaryKey=\"" + primaryKey + "\" ";
                xml += "foreignKey=\"" + foreignKey + "\" ";
                xml += "entityID=\"" + entityID + "\" ";
                xml += "pageSize=\"" + pageSize + "\" ";
                xml += "dataSourceID=\"" + dataSourceID + "\" ";
                xml+="url=\"" + url + "\"  ";
                // Written in the same comma-separated form that Init splits, so the event list
                // round-trips.
                xml+="events=\""+GetObjectsName(events)+"\" ";
                // The start tag is closed here so the fields can be written as columns child
                // elements, in list order, before the closing tag.
                xml+=">";
                int count = Fields.Count;
                for (int i = 0; i < count; i++) {
                    xml += Fields[i].Xml;
                }
                xml+="</obj>";
                return xml; 
            }
        }
        public string GetObjectsName(IList<xEvent> objects)
        {
            // Each name is added with a leading comma and the first comma is then cut off: events
            // named a and b give ",a,b" and then "a,b"; an empty list gives "".
            string name = "";
            for(int i=0,j=objects.Count;i<j;i++)
            {
                name += "," + objects[i].Name;
            }
            if (name != "") name = name.Substring(1);
            return name;
        }
        #endregion
    }
    /// <summary>
    /// 密码文本框
    /// </summary>
    public class xPasswordTextBox : xControl, IControl
    {
        private string type = "PasswordTextBox";
        public xPasswordTextBox()
        {        
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        #region IObject 成员

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Xml
        {
            // Only the type attribute differs from a plain text box; every other value comes from
            // the control attributes.
            get { 
                string text="<obj ";
                text += "type='PasswordTextBox' ";
                text += base.GetXml();
                text += " />";
                return text;
            }
        }

        #endregion
    }
    /// <summary>
    /// 工具条
    /// </summary>
    public class xToolbar:xObject, IObject
    {
        private string type = "ToolBar";
        private IList<IObject> items=null;
        public xToolbar()
        {
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The item list is created here rather than in the constructor, so it is empty only
            // after Init; the items attribute is required.
            items = new List<IObject>();
            string itemsName=node.Attributes["items"].InnerText;
            if (itemsName != "")
            {
                string[] itemName = itemsName.Split(',');
                for (int i = 0, j = itemName.Length; i < j; i++)
                {
                    // Each item name is resolved through the page as is, in the order listed, and
                    // the toolbar keeps the objects in that order.
                    items.Add(Page.CreateObject(itemName[i]));
                }
            }
        }
        /// <summary>
        ///  相关的对象名称列表,多个名称之间使用'，'分开
        /// 当本对象被删除时，相关的对象名称列表必须存在（例如：查询表单中的条件编辑器）
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                return GetItemsName();
            }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        [Browsable(false)]
        public string Xml
        {
            get { 
                string text="<obj ";
                text += "type='Toolbar' ";
                text += base.GetXml();
                // Item names are written back comma-separated, the same form Init splits.
                text += "items='"+ GetItemsName()+"' ";
                text+= "/>";
                return text; 
            }
        }

        private string GetItemsName()
        {
            // Same joining rule as elsewhere: items x, y give "x,y", and no items give "".
            string itemsName = "";
            for (int i = 0, j = items.Count; i < j; i++)
            {
                itemsName += "," + items[i].Name;
            }
            if (itemsName != "") itemsName = itemsName.Substring(1);
            return itemsName;
        }
    }
    /// <summary>
    /// 下拉框控件
    /// </summary>
    public class xComboBox : xControl, IControl, IListControl
    {
        private string type = "ComboBox";
        /// <summary>
        /// 下拉框的数据集
        /// </summary>
        private xDataEntity itemsDataEntity = null;
        /// <summary>
        /// Relation, valueField and displayField default to "" and Xml leaves each out while it is
        /// "", so absent and empty read back the same.
        /// </summary>
        private string relation = "";//关联控件
        private string valueField = "";
        private string displayField = "";
        public xComboBox()
        {      
        }
        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // An empty itemsDataEntity, as Xml writes when none is set, leaves the field null.
            if (((XmlElement)node).GetAttribute("itemsDataEntity") != "")
                itemsDataEntity =(xDataEntity) Page.CreateObject(node.Attributes["itemsDataEntity"].InnerText);
            // Each of these three is optional; a missing attribute keeps "".
            if (node.Attributes["relation"] != null)
                relation = node.Attributes["relation"].InnerText;
            if (node.Attributes["valueField"] != null)
                valueField = node.Attributes["valueField"].InnerText;
            if (node.Attributes["displayField"] != null)
                displayField = node.Attributes["displayField"].InnerText;
        }

        public override string DependObjects
        {
            get
            {
                // The only dependency is the items data set; without one the combo box reports "".
                string names = "";
                if (itemsDataEntity != null)
                    names = itemsDataEntity.Name;
                return names;
            }
        }
        /// <summary>
        /// 与之联动的控件(自身的取值参考关联控件的值)
        /// </summary>
        [DisplayName("关联控件")]
        public string Relation
        {
            get
            {
                return relation;
            }
            set
            {
                relation = value;
            }
        }
        /// <summary>
        /// 取值字段
        /// </summary>
        [DisplayName("值字段")]
        public string ValueField
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
        /// <summary>
        /// 显示字段
        /// </summary>
        [DisplayName("显示字段")]
        public string DisplayField
        {
            get
            {
                return displayField;
            }
            set
            {
                displayField = value;
            }
        }
        /// <summary>
        /// 下拉框的数据集
        /// </summary>
        [Browsable(false)]
        public xDataEntity ItemsDataEntity
        {
            get
            {
                return itemsDataEntity;
            }
            set
            {
                itemsDataEntity = value;
            }
        }

        #region IControl 成员

        /// <summary>
        /// 对象类型
        /// </summary>
        [ReadOnly(true)]
        public string Type
        {
            get { return type;}
        }
        

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        public string Xml
        {
            get {
                string text="";
                text+="<obj ";
                text+="type='ComboBox' ";
                text+=base.GetXml();
                // itemsDataEntity is always written, as "" when unset, which Init reads back as
                // none.
                text +="itemsDataEntity='" + ( itemsDataEntity== null ? "" : itemsDataEntity.Name) + "' ";
                if (relation != "")
                    text += "relation='" + relation + "' ";
                if (valueField != "")
                    text += "valueField='" + valueField + "' ";
                if (displayField != "")
                    text += "displayField='" + displayField + "' ";
                text+=" />";
                return text; 
            }
        }

        #endregion

    }
    /// <summary>
    /// 数据集字段
    /// </summary>
    public class xDataField
    {
        /// <summary>
        /// A single column of a data set, read from a columns element; unlike the page objects it
        /// has no Page and resolves nothing by name.
        /// </summary>
        private string name;
        private string validator;
        private string dataType;
        private string defaultValue;
        /// <summary>
        /// Not read from or written to the XML by Init or Xml in this class.
        /// </summary>
        public DataFieldType FieldType;
        private string display;
        private string description;
        private string format;
        private string type = "DataField";

        public xDataField()
        {
        }
        /// <summary>
        /// 字段名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set{name = value;}
        }
        /// <summary>
        /// 验证器
        /// </summary>
        public string Validator
        {
            get { return validator; }
            set { validator = value; }
        }
        /// <summary>
        /// 数据类型(int,float,string,date)
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// 数据描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// 值的样式
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        /// <summary>
        /// 缺省值
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public void Init(XmlNode node)
        {
            // All seven attributes are required; a missing one makes InnerText throw on the null
            // attribute.
            name = node.Attributes["name"].InnerText;
            validator = node.Attributes["validator"].InnerText;
            // The XML attribute named type holds the data type; the Type property is the fixed
            // "DataField" name and is not stored.
            dataType = node.Attributes["type"].InnerText;
            defaultValue = node.Attributes["defaultValue"].InnerText;

            display = node.Attributes["display"].InnerText;
            description = node.Attributes["description"].InnerText;
            format = node.Attributes["format"].InnerText;
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public string Type
        {
            get { return type; }
        }
        
        /// <summary>
        ///是否显示
        /// </summary>
        public bool Display
        {
            // Only the exact string "true" counts as displayed.
            get { return display == "true"; }
            set { display = value ? "true" : "false"; }
        }
            

        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public string Xml
        {
            get
            {
                // Written with the element name columns, which is what xDataEntity.Init selects,
                // so fields saved here are found again on load; only description is escaped.
                string text = "<columns ";
                text += "validator='" + validator + "' ";
                text += "type='" + dataType + "' ";
                text += "name='" + name + "' ";
                text += "defaultValue='" + defaultValue + "' ";
                text += "display='" + display + "' ";
                text += "description='" + SecurityElement.Escape(description) + "' ";
                text += "format='" + format + "' ";
                text += "/>";
                return text;
            }

        } 
    }
    /// <summary>
    /// 网格控件
    /// </summary>
    public class xGrid : xObject, IObject
    {
        private string width;
        private string height;
        private xDataEntity dataEntity;
        private string type = "Grid";
        private List<xGridColumn> columns=new List<xGridColumn>();
        /// <summary>
        /// Both flags default to "", which their getters read as false; Init overwrites them only
        /// when the attribute exists.
        /// </summary>
        private string hasPagingToolbar="";
        private string allowEdit = "";
        private IList<xEvent> events=null;
        /// <summary>
        /// Null unless Init finds a rowEditForm attribute or CreateObjects builds one.
        /// </summary>
        private xForm rowEditForm =null;
        public xGrid()
        {       
        }
        /// <summary>
        /// 从XmlNode中获取整和信息
        /// </summary>
        /// <param name="node"></param>
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The data set is resolved first and, together with width, height and events, is
            // required.
            dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
            width = node.Attributes["width"].InnerText;
            height = node.Attributes["height"].InnerText;
            if (node.Attributes["hasPagingToolbar"] != null)
            {
                hasPagingToolbar = node.Attributes["hasPagingToolbar"].InnerText;
            }
            if (node.Attributes["allowEdit"] != null)
            {
                allowEdit = node.Attributes["allowEdit"].InnerText;
            }
            if (node.Attributes["rowEditForm"] != null)
                rowEditForm = (xForm)Page.CreateObject(node.Attributes["rowEditForm"].InnerText);
            // Each columns child is handed to xGridColumn.LoadXml and kept in document order.
            XmlNodeList nodeList = node.SelectNodes("columns");
            int count=nodeList.Count;
            xGridColumn col = null;
            for (int i = 0; i < count; i++)
            {
                col = new xGridColumn();
                col.LoadXml((XmlElement)nodeList[i]);
                columns.Add(col);
            }
            // The event list is rebuilt on every Init, replacing any earlier list.
            events = new List<xEvent>();
            string eventNames = node.Attributes["events"].InnerText;
            if (eventNames != "")
            {
                string[] eventName = eventNames.Split(',');
                count = eventName.Length;
                for (int i = 0;i < count; i++)
                {
                    events.Add((xEvent)Page.CreateObject(eventName[i]));
                }
            }
        }
        /// <summary>
        ///  相关的对象名称列表,多个名称之间使用'，'分开
        /// 当本对象被删除时，相关的对象名称列表必须存在（例如：查询表单中的条件编辑器）
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // The data set name is followed by a comma even with no events: with data set ds1,
                // no events and row form g_form the result is "ds1,,g_form".
                string name = dataEntity.Name + "," + GetObjectsName(events);
                if (rowEditForm != null)
                    name += "," + rowEditForm.Name;
                return name;
            }
        }
        public override void CreateObjects()
        {
            // Builds the row editing form only when editing is on; the form reuses the grid's page
            // and data set.
            if (allowEdit == "true")
            {
                xForm form = new xForm();
                form.Page = Page;
                form.AllowModify = true;
                form.Description = "行表单";
                // "N" formats the GUID as 32 hexadecimal digits without hyphens.
                form.ID = Guid.NewGuid().ToString("N");
                // The form's name is derived from the grid's: a grid named orders gets
                // orders_form.
                form.Name = Name + "_form";
                form.ItemsType = "edit";
                form.DataEntity = dataEntity;
                // The form is not rendered on its own, and CreatorName records the grid that made
                // it.
                form.IsRender = false;
                form.CreatorName = Name;
                // The form is registered in the page's objects under its name so later name
                // lookups can find it.
                Page.Objects.Add(form.Name, form);
                rowEditForm = form;
                Helper helper = new Helper();
                // The helper fills the new form with edit controls; it is called after the form is
                // registered and assigned.
                helper.CreateGridEditControls(form, this);
            }
            else {
                // Turning editing off only clears the reference; the grid no longer names or saves
                // the form.
                rowEditForm = null;
                
            }
        }
        /// <summary>
        /// 拥有子对象
        /// </summary>
        public override bool HasObjects
        {
            // Always true, since CreateObjects may build a row form.
            get {return true; }
        }
        #region IObject 成员
        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Xml
        {
            get { 
                string text="<obj ";
                text+="type='Grid' ";
                text+=base.GetXml();
                text+="dataEntity='"+dataEntity.Name+"' ";
                text+="width='"+width+"' ";
                text+="height='"+height+"' ";
                text+="events='"+GetObjectsName(events)+"' ";
                text += "hasPagingToolbar='" + hasPagingToolbar + "' ";
                // The form name is written only while editing is on, so a leftover form reference
                // is not saved when editing is off.
                if (rowEditForm != null && allowEdit=="true")
                {
                    text += "rowEditForm='" + rowEditForm.Name + "' ";

                }
                // allowEdit is left out unless true; on load the missing attribute keeps "", which
                // reads as false.
                if (allowEdit == "true")
                    text += "allowEdit='true' ";
                text+=">";
                int count = columns.Count;
                for(int i=0;i<count;i++)
                {
                    // Each column is written as a columns child; header, displayField and field
                    // are escaped, while editorType, filterType and width are written as they are.
                    text += "<columns header='" + SecurityElement.Escape(columns[i].Header) + "' editorType='" + columns[i].EditorType + "' filterType='" + columns[i].FilterType + "' displayField='" + SecurityElement.Escape(columns[i].DisplayField) + "' width='" + columns[i].Width + "' field='" + SecurityElement.Escape(columns[i].Field) + "' />";
                }
                text+="</obj>";
                return text; 
            }
        }

        public string GetObjectsName(IList<xEvent> objects)
        {
            // Joins event names with commas and removes the leading one, so events a, b give
            // "a,b".
            string name = "";
            for (int i = 0, j = objects.Count; i < j; i++)
            {
                name += "," + objects[i].Name;
            }
            if (name != "") name = name.Substring(1);
            return name;
        }
        #endregion
        /// <summary>
        /// 翻页工具条
        /// </summary>
        [DisplayName("翻页工具条")]
        public bool HasPagingToolbar
        {
            get
            {
                // hasPagingToolbar is always written by Xml, so "" before any set saves as an
                // empty attribute and reads back as false.
                return hasPagingToolbar == "true";
            }
            set
            {
                hasPagingToolbar = value ? "true" : "false";
            }
        }
        /// <summary>
        /// 允许编辑
        /// </summary>
        [DisplayName("允许编辑")]
        public bool AllowEidt
        {
            get
            {
                return allowEdit == "true";
            }
            set
            {
                allowEdit = value ? "true" : "false";
            }
        }
        /// <summary>
        /// 行编辑表单
        /// </summary>
        [DisplayName("允许编辑")]
        public xForm  RowEditForm
        {
            get
            {
                return rowEditForm;
            }
            set
            {
                rowEditForm =value;
            }
        }
        /// <summary>
        /// 数据集
        /// </summary>
        [Browsable(false)]
        public xDataEntity DataEntity
        {
            get
            {
                return dataEntity;
            }
            set
            {
                dataEntity = value;
            }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        [DisplayName("控件类型")]
        [ReadOnly(true)]
        public string Type
        {
            get { return type; }
        }
        /// <summary>
        /// The grid's column list, edited in a designer through xGridColumnEditor; the setter
        /// replaces the whole list.
        /// </summary>
        [DisplayName("字段集合")]
        [Editor(typeof(xGridColumnEditor), typeof(UITypeEditor))]
        public List<xGridColumn> Columns
        {
            get { return columns; }
            set { columns = value; }
        }
        /// <summary>
        /// 宽度
        /// </summary>
        [DisplayName("宽度")]
        [Category("布局")]
        [TypeConverter(typeof(xGridColumnWidthEditor))]
        public string Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        [DisplayName("高度")]
        [Category("布局")]
        [TypeConverter(typeof(xGridColumnWidthEditor))]
        public string Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
    }
    /// <summary>
    /// 文本框
    /// </summary>
    public class xTextBox:xControl, IControl
    {
        private string type = "TextBox";
        public xTextBox()
        {
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        [ReadOnly(true)]
        public string Type
        {
            get { return type; }
        }

        #region IObject 成员

        /// <summary>
        /// 将该对象转换为XmlText保存
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Xml
        {
            get {
                // A plain text box has no attributes of its own beyond the type and the shared
                // control attributes.
                string text = "<obj ";
                text += "type='TextBox' ";
                text += base.GetXml();
                text += " />";
                return text; 
            }
        }

        #endregion
    }
    /// <summary>
    /// 数据集集合
    /// </summary>
    public class xDataEntities : xObject, IObject
    {
        /// <summary>
        /// The data sets grouped here, created empty so GetItemsName works before Init.
        /// </summary>
        private IList<xDataEntity> items = null;
        private string url;
        private string type = "DataEntities";
        public xDataEntities()
        {
            items = new List<xDataEntity>();
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // url and items are required; items may be "" for an empty group.
            url = node.Attributes["url"].InnerText;
            string entityNames = node.Attributes["items"].InnerText;
            if (entityNames != "")
            {
                // Each name is resolved through the page, unchanged and in order, and cast to a
                // data set.
                string[] entityName = entityNames.Split(',');
                for (int i = 0, j = entityName.Length; i < j; i++)
                {
                    items.Add((xDataEntity)Page.CreateObject(entityName[i]));
                }
            }
        }
        /// <summary>
        ///  相关的对象名称列表,多个名称之间使用'，'分开
        /// 当本对象被删除时，相关的对象名称列表必须存在（例如：查询表单中的条件编辑器）
        /// </summary>
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                // Depends on every grouped data set, given as their names joined with commas.
                return GetItemsName();
            }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        #region IObject 成员

        [Browsable(false)]
        public string Xml
        {
            get
            {
                // Written as a self-closing obj element with type DataEntities; the grouped sets
                // are saved only by name, not in full.
                string text = "<obj ";
                text += "type='DataEntities' ";
                text += base.GetXml();
                text += "items='" + GetItemsName() + "' ";
                text += "url='" + url + "' ";
                text += " />";
                return text;
            }
        }

        #endregion

        private string GetItemsName()
        {
            // Joins the data set names with commas and drops the first comma: sets d1, d2 give
            // "d1,d2", and none gives "".
            string itemsName = "";
            for (int i = 0, j = items.Count; i < j; i++)
            {
                itemsName += "," + items[i].Name;
            }
            if (itemsName != "") itemsName = itemsName.Substring(1);
            return itemsName;
        }
    }
}
