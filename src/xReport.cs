/*
 * Describes a report object in the page designer. Init reads size, report file ID, input
 * parameters, an optional linked form and an optional binding list from an XML node, and Xml
 * writes the same attributes back. Bindings that place page elements into report cells are kept as
 * one comma-separated string. BindingItems exposes that string as a list of xReportBindingItem,
 * while BindingReset and AddBinding edit it directly. DependObjects reports the linked form's
 * name.
 */
using System;
using System.Collections.Generic;
using altaTec.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Xml;
using System.Security;
 
namespace altaTec.XmlConfiguration
{
    public class xReport:xObject,IObject
    {
        
       private string width;
        private string height;
        private string reportId;
        
        private string type = "Report";
        private string inputParams = null;
        private xForm form = null;
        /// <summary>
        /// Flat list of "row,cell,element" triples; an empty string means no bindings.
        /// </summary>
        private string bindingList = "";
            
        public xReport()
            : base() { }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // height, width, reportId and inputParams are required attributes; a missing one makes
            // Init throw.
            height = node.Attributes["height"].InnerText;
            width = node.Attributes["width"].InnerText;
            reportId = node.Attributes["reportId"].InnerText;
            inputParams = node.Attributes["inputParams"].InnerText;
            if (node.Attributes["form"] != null)
                form = (xForm)Page.CreateObject(node.Attributes["form"].InnerText);
            if (node.Attributes["bindingList"] != null)
                bindingList = node.Attributes["bindingList"].InnerText;
          
        }
        /// <summary>
        /// The getter parses the string afresh on every call, so "0,1,name,2,3,age" gives
        /// (0,1,"name") and (2,3,"age"). Changes to the returned list have no effect until the list
        /// is assigned back through the setter.
        /// </summary>
        public IList<xReportBindingItem> BindingItems
        {
            get
            {
                IList<xReportBindingItem> list = new List<xReportBindingItem> ();
                if (bindingList != "")
                {
                    string[] blist = bindingList.Split(new Char[] { ',' });
                    for (int i = 0; i < blist.Length; i += 3)
                    {
                        list.Add(new xReportBindingItem(int.Parse(blist[i]),int.Parse(blist[i+1]),blist[i+2] ));
                    }
                }
                return list;
            }
            set
            {
                // The setter clears the string first, then appends each item in order, replacing
                // all earlier bindings.
                this.BindingReset();
                for (int i = 0; i < value.Count; i++)
                {
                    this.AddBinding(value[i].RowIndex,value[i].CellIndex,value[i].ElementName );
                }
                
            }


        
        }
        public void BindingReset()
        {
            bindingList = "";
        }
        /// <summary>
        /// Appends one triple, adding a separating comma only when the string is not empty. For
        /// example, AddBinding(2,3,"age") on "0,1,name" gives "0,1,name,2,3,age". The format relies
        /// on element names containing no comma.
        /// </summary>
        public void AddBinding(int rowIndex,int cellIndex,string elementName)
        {
            if (bindingList != "")
                bindingList += ",";
            bindingList+=rowIndex.ToString() + "," + cellIndex.ToString() + "," + elementName;
        
        }
        #region 属性
        [TypeConverter(typeof(ReportEditStringEditor))]
        [DisplayName("报表文件")]
        [Editor(typeof(ReportEditUIEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]

        public string ReportID
        {
            get
            {

                return reportId;

            }
            set
            {
                reportId = value;
            }
        }
        [DisplayName("关联表单")]
        public xForm Form
        {
            get { return form; }
            set { form = value; }
        }
        [DisplayName("宽度")]
        public string Width
        {
            get { return width; }
            set { width = value; }
        }
        [DisplayName("高度")]
        public string Height
        {
            get { return height; }
            set { height = value; }
        }
        [DisplayName("报表参数")]
        public string InputParams
        {
            get { return inputParams; }
            set { inputParams = value; }
        }
        [Browsable(false)]
        public override string DependObjects
        {
            // Empty when no form is linked, otherwise the form's name.
            get { string s = ""; 
                if(form!=null) s=form.Name;
                return s;
            }
        }
        #endregion

        #region IObject 成员
        [DisplayName("控件类型")]
        public string Type
        {
            get { return type; }
        }
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='Report' ";
                xml += base.GetXml();
                xml += "width='" + width + "' ";
                xml += "height='" + height + "' ";
                xml += "reportId='" + reportId + "' ";
                // inputParams is escaped for the single-quoted attribute. bindingList and form are
                // written only when they are set.
                xml += "inputParams='" + SecurityElement.Escape(inputParams) + "' ";
                if (bindingList != "")
                    xml += "bindingList='" + bindingList + "' ";
                if (form != null)
                    xml += "form='" + form.Name + "' ";
                xml += "/>";
                return xml;
            }
        }

        #endregion
    }
}
