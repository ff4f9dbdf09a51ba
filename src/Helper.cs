/*
 * Turns data-entity metadata (DataEntity and DataField objects found through a name map) into
 * designer objects: form controls, grid columns, grid edit controls and xDataEntity definitions.
 * The dataEntityNameList map links a designer entity name to the key used in dataEntities. Several
 * methods both read that map and add to it, so the drop-down builders must run before anything
 * looks up the names they register. Relation fields get extra objects built from the
 * DataSetDropDown.xml and RecursionTreeDropDown.xml templates, whose placeholder names are
 * replaced with the control name. Each created object is registered in the page's object table
 * under its name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using altaTec.Design;
using altaTec.DAL;
using altaTec.XmlConfiguration;
namespace altaTec.XmlConfiguration
{
    public class Helper
    {
        /// <summary>
        /// Source of the drop-down template files. Only the constructor that takes a
        /// ConfigurationFile sets it, so an instance made with the parameterless constructor cannot
        /// build DataSetDropDown or RecursionTreeDropDown controls.
        /// </summary>
        private ConfigurationFile configurationFile = null;
        public Helper(ConfigurationFile configurationFile)
        {
            this.configurationFile = configurationFile;
        }
        public Helper()
        { }
        
        
        /// <summary>
         /// 生成表单元素
         /// </summary>
        public void CreateFormItems(xForm form,IDictionary<string,DataEntity> dataEntities,IDictionary<string,string> dataEntityNameList)
        {
            // The form's entity name is mapped to a dataEntities key in two steps; a name missing
            // from either dictionary makes the indexer throw.
            string entityname=form.DataEntity.Name;
            string fname = form.Name;
            DataEntity dataEntity=dataEntities[dataEntityNameList[entityname]];
            IControl control=null;
            string itemstype=form.ItemsType;
            // Only the exact string "edit" selects edit fields and edit control types. Any other
            // ItemsType, including null, uses list fields and query control types.
            IList<DataField> fieldlist = itemstype=="edit" ? dataEntity.GetEditFields() : dataEntity.GetListFields();
            int i = 0;
            ControlType ct;
            string xml;
            xRecursionTree tree;
            foreach (DataField dataField in fieldlist)
            {
                // Format "f" gives the enum member name, so ControlType.ComboBox becomes
                // "ComboBox", which GetControl turns into the xComboBox class.
                string controlTypeString = (itemstype == "edit" ? dataField.EditControlType : dataField.QueryControlType).ToString("f");
                control = GetControl(controlTypeString);
                control.Field = dataField.Alias;
                // Names are numbered by position in the field list, so the third field of form
                // "f1" becomes "f1_e_2". The ID is a fresh 32-hex-digit GUID with no hyphens.
                control.Name = fname + "_e_" + i;
                control.ID = System.Guid.NewGuid().ToString("N");
                control.Label = dataField.Description;
                control.DataEntity = form.DataEntity;
                control.ParentName = fname;
                control.AllowModify = true;
                control.Description = dataField.Description;
                control.Width = "200";
                control.LabelWidth = "80";
                control.Height = "25";
                control.IsRender = form.IsRender;
                
                // A relation field shows a text value beside the stored key. That is why
                // HasTextField is set here, and why data-set drop-downs point TextField at the
                // virtual "<alias>_" field that CreateDataEntity adds.
                if (dataField.FieldType == DataFieldType.Relation)
                {
                    if (itemstype == "edit")
                    {
                        ct = dataField.EditControlType;
                        xml = dataField.EditControlPropertiesXml;
                    }
                    else
                    {
                        ct = dataField.QueryControlType;
                        xml = dataField.QueryControlPropertiesXml;
                    }
                    control.HasTextField = true;
                    // Only these three control types get related-data objects. A relation field
                    // that uses any other control type keeps just HasTextField.
                    switch (ct)
                    {
                        case ControlType.ComboBox:
                            // Value and display fields come from the field's property XML as
                            // "table.field" values, and GetField cuts each to the part after the
                            // first dot.
                            CreateComboBoxItems(form.Page,dataEntities,dataEntityNameList,control,dataField);
                            ((xComboBox)control).ValueField = GetField(GetDefaultPropertyValue(xml, "ValueField"));
                            ((xComboBox)control).DisplayField = GetField(GetDefaultPropertyValue(xml, "DisplayField"));
                            break;
                        case ControlType.DataSetDropDown:
                            CreateDataSetDropDownItems(form.Page, dataEntities, dataEntityNameList, control, dataField);
                            ((xDataSetDropDown)control).ValueField = GetField(GetDefaultPropertyValue(xml, "ValueField"));
                            ((xDataSetDropDown)control).DisplayField = GetField(GetDefaultPropertyValue(xml, "DisplayField"));
                            ((xDataSetDropDown)control).TextField = control.Field + "_";
                            break;
                        case ControlType.RecursionTreeDropDown:
                            CreateRecursionTreeDropDownItems(form.Page, dataEntities, dataEntityNameList, control, dataField);
                            // This method does not create the "_controller" tree object; it comes
                            // from the RecursionTreeDropDown.xml template, so the call above must
                            // run first.
                            tree = (xRecursionTree)form.Page.Objects[control.Name+"_controller"];
                            ((xRecursionTreeDropDown)control).TreeController = tree;
                            tree.PrimaryKeyField = GetField(GetDefaultPropertyValue(xml, "PrimaryKeyField"));
                            tree.ForeignKeyField = GetField(GetDefaultPropertyValue(xml, "ForeignKeyField"));
                            tree.DisplayField = GetField(GetDefaultPropertyValue(xml, "DisplayField"));
                            break;
                    }
                }
                // The control goes both into the form's item list and into the page's object
                // table, keyed by its name.
                form.Items.Add(control);
                form.Page.Objects.Add(control.Name,control);
                i++;
            }
        }
        /// <summary>
        /// Builds one edit control per grid column, in column order. Names follow fname + "_c" +
        /// index, for example "f1_c0", and CreatorName ties each control back to the grid by name.
        /// No relation handling is done here.
        /// </summary>
        public void CreateGridEditControls(xForm form,xGrid grid)
        {
            string fname = form.Name;
            IControl control=null;
            int i = 0;
            foreach (xGridColumn column in grid.Columns)
            {
                string controlTypeString=column.EditorTypeString;
                control = GetControl(controlTypeString);
                control.Field = column.Field;
                control.Name = fname + "_c" + i;
                control.ID = System.Guid.NewGuid().ToString("N");
                control.Label = column.Header;
                control.DataEntity = form.DataEntity;
                control.ParentName = fname;
                control.AllowModify = true;
                control.Description = column.Header;
                control.Width = "200";
                control.LabelWidth = "80";
                control.Height = "25";
                control.IsRender = form.IsRender;
                control.CreatorName = grid.Name;
                form.Items.Add(control);
                form.Page.Objects.Add(control.Name, control);
                i++;
            }
        }
        /// <summary>
        /// 从属性 XML 中取出指定属性节点的 value 值
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetDefaultPropertyValue(string xml, string property)
        {
            // The fragment is wrapped in an "<r>" root so that several sibling property elements
            // parse as one document. For example, "<ValueField value='T.id'/>" with property
            // "ValueField" returns "T.id". A null XmlResolver stops external resources from being
            // resolved. If the property element or its value attribute is missing, the call ends
            // in a NullReferenceException.
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml("<r>" + xml + "</r>");
            return xd.DocumentElement.SelectSingleNode(property).Attributes["value"].InnerText;
        }
        public string GetField(string tableDotField)
        {
            // Keeps what follows the first dot: "T.id" gives "id" and "a.b.c" gives "b.c". A
            // string with no dot comes back whole, because IndexOf returns -1 and Substring(0) is
            // the full string.
            int index = tableDotField.IndexOf(".");
            return tableDotField.Substring(index + 1);
        }

        /// <summary>
        /// 创建下拉列表
        /// </summary>
        private void CreateComboBoxItems(xPage page, IDictionary<string, DataEntity> dataEntities, IDictionary<string, string> dataEntityNameList,IControl control, DataField dataField)
        {
            // Builds a separate entity for the combo box's item list from the related entity,
            // which is looked up directly by RelationObjectID rather than through the name map.
            xDataEntity dataEntity = new xDataEntity();
            DataEntity list = dataEntities[dataField.RelationObjectID];
            dataEntity.ID = dataField.RelationObjectID;
            // The entity is named after the field alias, so alias "dept" gives "dept_entity". It
            // loads automatically in pages of 100 rows.
            dataEntity.Name = dataField.Alias + "_entity";
            dataEntity.EntityID = list.ID;
            dataEntity.Url = "";
            dataEntity.AutoLoad = true;
            dataEntity.PageSize = 100;
            dataEntity.PrimaryKey = list.PrimaryKey;
            dataEntity.DataSourceID = list.DataSourceID;
            int len = list.Fields.Count;
            DataField field = null;
            xDataField xField = null;
            // Every field of the related entity is copied, whether or not it is a list field;
            // Display carries ListDisplay.
            for (int i = 0; i < len; i++)
            {
                field = list.Fields[i];
                xField = new xDataField();
                xField.Name = field.Alias;
                xField.DataType = field.DataType;
                xField.FieldType = field.FieldType;
                xField.Display = field.ListDisplay;
                xField.Description = field.Description;
                xField.Format = field.DisplayFormat;
                xField.Validator = field.Validator;
                xField.DefaultValue = field.DefaultValue;
                dataEntity.Fields.Add(xField);
            }
            ((xComboBox)control).ItemsDataEntity = dataEntity;
            page.Objects.Add(dataEntity.Name, dataEntity);
        }

        private void CreateDataSetDropDownItems(xPage page, IDictionary<string, DataEntity> dataEntities, IDictionary<string, string> dataEntityNameList, IControl control, DataField dataField)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // The template is loaded, turned back into text so every "$DataSetDropDownName" is
            // replaced with the control name, and parsed again. This gives each drop-down its own
            // set of uniquely named objects.
            xd.LoadXml(configurationFile.GetFileText("DataSetDropDown.xml"));
            string xml = xd.OuterXml;
            xml = xml.Replace("$DataSetDropDownName", control.Name);
            xd.LoadXml(xml);
            XmlNodeList nodes = xd.DocumentElement.SelectNodes("obj");
            XmlNode node = nodes[0];
            IObject obj = null;
            string type;
            // The loop starts at the first "obj" element and walks every following sibling. An
            // object whose name is already on the page is left as it is rather than created twice.
            // Each new object is made by page.GetObject from its type attribute, initialised from
            // its node, then registered.
            for (; node != null; node = node.NextSibling)
            {
                if (!page.Objects.ContainsKey(node.Attributes["name"].InnerText))
                {
                    type = node.Attributes["type"].InnerText;
                    obj=page.GetObject(type);
                    obj.Init(node);
                    page.Objects.Add(obj.Name, obj);
                }
            }
            // The template must define an object named "<control name>_gridPanel". Its grid's
            // entity is then pointed at the related data entity.
            xGridPanel gridPanel = (xGridPanel)page.Objects[control.Name + "_gridPanel"];
            xDataEntity xde = gridPanel.Grid.DataEntity;
            DataEntity de = dataEntities[dataField.RelationObjectID];
            gridPanel.ParentName = control.Name;
            xde.ID = dataField.RelationObjectID;
            xde.EntityID = de.ID;
            xde.PrimaryKey = de.PrimaryKey;
            int len = de.Fields.Count;
            DataField field = null;
            xDataField xField = null;
            for (int i = 0; i < len; i++)
            {
                field = de.Fields[i];
                xField = new xDataField();
                xField.Name = field.Alias;
                xField.DataType = field.DataType;
                xField.FieldType = field.FieldType;
                xField.Display = field.ListDisplay;
                xField.Description = field.Description;
                xField.Format = field.DisplayFormat;
                xField.Validator = field.Validator;
                xField.DefaultValue = field.DefaultValue;
                xde.Fields.Add(xField);
            }
            // Registering the template entity's name lets CreateGridItems below resolve it through
            // the name map, so this must happen before that call. An existing entry is kept.
            if(!dataEntityNameList.ContainsKey(xde.Name))
                dataEntityNameList.Add(xde.Name, dataField.RelationObjectID);
            CreateGridItems(gridPanel.Grid, dataEntities, dataEntityNameList);
            ((xDataSetDropDown)control).GridPanel = gridPanel;
        }

        private void CreateRecursionTreeDropDownItems(xPage page, IDictionary<string, DataEntity> dataEntities, IDictionary<string, string> dataEntityNameList,IControl control, DataField dataField)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(configurationFile.GetFileText("RecursionTreeDropDown.xml"));
            string xml = xd.OuterXml;
            // Same load, replace and reparse step as for data-set drop-downs, with "$ControlName"
            // as the placeholder. The template must yield the "_panel" and "_data" objects used
            // here and the "_controller" object used by CreateFormItems.
            xml = xml.Replace("$ControlName", control.Name);
            xd.LoadXml(xml);
            XmlNodeList nodes = xd.DocumentElement.SelectNodes("obj");
            XmlNode node = nodes[0];
            IObject obj = null;
            string type;
            for (; node != null; node = node.NextSibling)
            {
                if (!page.Objects.ContainsKey(node.Attributes["name"].InnerText))
                {
                    type = node.Attributes["type"].InnerText;
                    obj = page.GetObject(type);
                    obj.Init(node);
                    page.Objects.Add(obj.Name, obj);
                }
            }
            
            xPanel panel=(xPanel)page.Objects[control.Name + "_panel"];
            xDataEntity xde = (xDataEntity)page.Objects[control.Name + "_data"];
            DataEntity de = dataEntities[dataField.RelationObjectID];
            xde.ID = dataField.RelationObjectID;
            xde.EntityID = de.ID;
            xde.PrimaryKey = de.PrimaryKey;
            int len = de.Fields.Count;
            DataField field = null;
            xDataField xField = null;
            for (int i = 0; i < len; i++)
            {
                field = de.Fields[i];
                xField = new xDataField();
                xField.Name = field.Alias;
                xField.DataType = field.DataType;
                xField.FieldType = field.FieldType;
                xField.Display = field.ListDisplay;
                xField.Description = field.Description;
                xField.Format = field.DisplayFormat;
                xField.Validator = field.Validator;
                xField.DefaultValue = field.DefaultValue;
                xde.Fields.Add(xField);
            }
            // Registered so that later lookups of this entity's name resolve to the related
            // entity; an existing entry is kept.
            if (!dataEntityNameList.ContainsKey(xde.Name))
                dataEntityNameList.Add(xde.Name, dataField.RelationObjectID);
            ((xRecursionTreeDropDown)control).TreePanel = panel;
        }
        /// <summary>
        /// Adds one column per list field whose ListDisplay is true, in list-field order. The
        /// grid's entity name must be present in the name map.
        /// </summary>
        public void CreateGridItems(xGrid grid, IDictionary<string, DataEntity> dataEntities, IDictionary<string, string> dataEntityNameList)
        {
            string entityname = grid.DataEntity.Name;
            DataEntity dataEntity = dataEntities[dataEntityNameList[entityname]];
            IList<DataField> viewFields = dataEntity.GetListFields();
            xGridColumn xColumn = null;
            foreach (DataField df in viewFields)
            {
                if (df.ListDisplay)
                {
                    xColumn = new xGridColumn();
                    xColumn.Header = df.Description;
                    xColumn.Field = df.Alias;
                    xColumn.EditorType = df.EditControlType;
                    xColumn.FilterType = df.QueryControlType;
                    // Relation columns show the virtual "<alias>_" text field rather than the
                    // stored key, so field "dept" displays "dept_".
                    if(df.FieldType==DataFieldType.Relation)
                        xColumn.DisplayField = df.Alias + "_";
                    else
                        xColumn.DisplayField = df.Alias;
                    grid.Columns.Add(xColumn);
                }

            }
        }
        #region 建立/创建
        /// <summary>
        /// 创建实体
        /// </summary>
        /// <param name="xDataEntity"></param>
        public void CreateDataEntity(xDataEntity xDataEntity, IDictionary<string, DataEntity> dataEntities, IDictionary<string, string> dataEntityNameList)
        {
            DataEntity dataEntity = dataEntities[dataEntityNameList[xDataEntity.Name]];
            xDataEntity.PrimaryKey = dataEntity.PrimaryKey;
            // An empty pageSize string means 10; any other value goes through int.Parse, which
            // throws on non-numeric text.
            xDataEntity.PageSize = dataEntity.pageSize == "" ? 10 : int.Parse(dataEntity.pageSize);
            xDataEntity.DataSourceID = dataEntity.DataSourceID;
            int len=dataEntity.Fields.Count;
            DataField field = null;
            xDataField xField = null;
            for (int i = 0; i < len;i++ )
            {
                field = dataEntity.Fields[i];
                xField = new xDataField();
                xField.Name = field.Alias;
                xField.DataType = field.DataType;
                xField.FieldType = field.FieldType;
                xField.Display = field.ListDisplay;
                xField.Description = field.Description;
                xField.Format = field.DisplayFormat;
                xField.Validator = field.Validator;
                xField.DefaultValue = field.DefaultValue;
                xDataEntity.Fields.Add(xField);
                // Each relation field is followed directly by a virtual String field with a
                // trailing underscore, so "dept" is followed by "dept_". This field holds the
                // display text that grid columns and data-set drop-downs bind to.
                if (xField.FieldType == DataFieldType.Relation)
                {
                    xDataField xTextField = new xDataField();
                    xTextField.Name = xField.Name + "_";
                    xTextField.DataType = "String";
                    xTextField.FieldType = DataFieldType.Virtual;
                    xTextField.Display = true;
                    xDataEntity.Fields.Add(xTextField);
                }
            }
        }
        #endregion


        /// <summary>
        /// Resolves "x" plus the type name inside the altaTec.XmlConfiguration assembly; an unknown
        /// name makes CreateInstance return null, and the caller then fails on first member access.
        /// </summary>
        private IControl GetControl(string controlType)
        {
           
            // For example, "ComboBox" becomes "altaTec.XmlConfiguration.xComboBox".
            string fullclassname = "altaTec.XmlConfiguration.x" + controlType;
            return (IControl)System.Reflection.Assembly.Load("altaTec.XmlConfiguration").CreateInstance(fullclassname);
        }
    }

}
