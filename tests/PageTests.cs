/*
 * Checks that pages survive a round trip through their XML. Loading a page, writing PageXml and
 * loading that again must keep every object type, its attributes and its texts. Comparisons use a
 * canonical form that ignores the order of attributes and of objects, so they check content rather
 * than layout. Further tests cover saving through Manager, the row-edit form generated for an
 * editable grid, the order in which objects are written, and report binding lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using altaTec.Data;
using altaTec.DAL;
using altaTec.Design;
using Xunit;

namespace altaTec.XmlConfiguration.Tests
{
    public class PageTests
    {
        /// <summary>
        /// These are the attributes every object writes. InForm adds those of a control placed in
        /// the form named form and bound to field Name of entity emp.
        /// </summary>
        const string Base = "description='' allowModify='true' parentName=''";
        const string InForm = "description='' allowModify='true' parentName='form' field='Name' label='姓名' width='200' height='25' labelWidth='80' dataEntity='emp' style='' hasTextField='false'";

        /// <summary>
        /// One object of every type, each with the attributes that its Xml writes. It holds a
        /// window with one button, a check box list with value and display fields, and a form with
        /// no items.
        /// </summary>
        const string AllTypes = "<page id='p1' uiMode='custom' customUITo='EmpList.html' description='all'>"
            + "<obj type='Event' name='evt' id='1' " + Base + " eventType='load'><![CDATA[if (a < b) go();]]></obj>"
            + "<obj type='DataEntity' name='emp' id='2' description='员工' allowModify='true' parentName='' autoLoad='true' primaryKey='ID' foreignKey='' entityID='3' pageSize='10' dataSourceID='0' url='emp.ashx' events='evt'>"
            + "<columns validator='' type='Int' name='ID' defaultValue='' display='false' description='编号' format='' />"
            + "<columns validator='required' type='String' name='Name' defaultValue='x' display='true' description='姓名' format='' /></obj>"
            + "<obj type='Script' name='script' id='3' description='' allowModify='false' parentName='' renderTo='head'><![CDATA[var x = 1 && 2;]]></obj>"
            + "<obj type='Request' name='request' id='4' " + Base + " />"
            + "<obj type='Button' name='save' id='5' " + Base + " text='保存' img='save.png' method='Save' dataEntity='emp'><click><![CDATA[save();]]></click></obj>"
            + "<obj type='Toolbar' name='bar' id='6' " + Base + " items='save' />"
            + "<obj type='TextBox' name='name' id='7' " + InForm + " valueLinkage='x' />"
            + "<obj type='PasswordTextBox' name='pwd' id='8' " + InForm + " />"
            + "<obj type='MultiLineTextBox' name='memo' id='9' " + InForm + " />"
            + "<obj type='RichTextEditor' name='rich' id='10' " + InForm + " />"
            + "<obj type='Calendar' name='date' id='11' " + InForm + " disabled='true' isRender='true' />"
            + "<obj type='FileUpload' name='file' id='12' " + InForm + " />"
            + "<obj type='CheckBox' name='check' id='13' " + InForm + " checkedValue='Y' uncheckedValue='N' />"
            + "<obj type='ComboBox' name='combo' id='14' " + InForm + " itemsDataEntity='emp' relation='name' valueField='ID' displayField='Name' />"
            + "<obj type='Grid' name='grid' id='15' " + Base + " dataEntity='emp' width='100%' height='300' events='evt' hasPagingToolbar='true'>"
            + "<columns header='姓名' editorType='TextBox' filterType='ComboBox' displayField='Name' width='100' field='Name' /></obj>"
            + "<obj type='GridPanel' name='gp' id='16' " + Base + " autoResize='true' grid='grid' toolbar='bar' width='100%' height='100%' title='列表' />"
            + "<obj type='DataSetDropDown' name='dsdd' id='17' " + InForm + " gridPanel='gp' boxWidth='500' boxHeight='400' valueField='ID' displayField='Name' textField='ID_' />"
            + "<obj type='Tree' name='tree' id='18' " + Base + " events='evt' />"
            + "<obj type='RecursionTree' name='rtree' id='19' " + Base + " rootNodeValue='0' rootNodeText='root' primaryKeyField='ID' foreignKeyField='ParentID' displayField='Name' typeField='T' folderType='F' dataEntity='emp' tree='tree' />"
            + "<obj type='Panel' name='panel' id='20' " + Base + " width='300' height='200' title='树' item='tree' />"
            + "<obj type='RecursionTreeDropDown' name='rtdd' id='21' " + InForm + " treePanel='panel' treeController='rtree' boxWidth='300' boxHeight='200' hasIframe='true' />"
            + "<obj type='CheckBoxList' name='checks' id='22' " + Base + " valueField='ID' displayField='Name' items='check' />"
            + "<obj type='Form' name='form' id='23' " + Base + " autoSubmit='true' dataEntity='emp' itemsType='edit' items='name,pwd,memo,rich,date,file,check,combo,dsdd,rtdd' />"
            + "<obj type='Form' name='emptyForm' id='24' " + Base + " autoSubmit='false' dataEntity='emp' itemsType='query' items='' />"
            + "<obj type='PagingToolbar' name='pager' id='25' " + Base + " dataEntity='emp' />"
            + "<obj type='Iframe' name='frame' id='26' " + Base + " width='100%' height='300' autoResize='false' />"
            + "<obj type='Tabs' name='tabs' id='27' " + Base + " width='100%' height='400'><items title='表单' item='form' /><items title='框架' item='frame' /></obj>"
            + "<obj type='Window' name='win' id='28' " + Base + " width='400' height='300' title='窗口' buttons='save' item='tabs' toolbar='bar' />"
            + "<obj type='NsLayout' name='ns' id='29' " + Base + " north='gp' south='pager' width='100%' height='100%' southHeight='30' northHeight='' autoResize='true' />"
            + "<obj type='WeLayout' name='we' id='30' " + Base + " east='ns' west='panel' width='100%' height='100%' autoResize='false' westWidth='200' eastWidth='' />"
            + "<obj type='Report' name='report' id='31' " + Base + " width='100%' height='500' reportId='emp.rpt' inputParams='id' bindingList='1,2,name,3,4,date' form='form' />"
            + "<obj type='SingleTableTree' name='stree' id='32' " + Base + " dataEntity='emp' rootNodeText='全部' rootNodeValue='0' tree='tree'><layers displayField='Name' valueField='ID' /></obj>"
            + "<obj type='MultiTableTree' name='mtree' id='33' " + Base + " rootNodeText='root' rootNodeValue='1' tree='tree'><layers displayField='Name' foreignKeyField='' primaryKeyField='ID' dataEntity='emp' /></obj>"
            + "<obj type='DataEntities' name='entities' id='34' " + Base + " items='emp' url='save.ashx' />"
            + "</page>";

        /// <summary>
        /// Builds a page from XML text and calls Load so that its objects are read in.
        /// </summary>
        static xPage Load(string xml)
        {
            xPage page = new xPage(xml);
            page.Load();
            return page;
        }

        /// <summary>
        /// An element as its name, its sorted attributes and its children, so that two elements
        /// that say the same thing compare equal.
        /// </summary>
        static string Canon(XmlNode node)
        {
            // Text and CDATA nodes both contribute only their value. Text in a CDATA section and
            // the same escaped text therefore compare equal.
            if (!(node is XmlElement))
                return node.Value;
            // The ordinal sort ignores culture, and attribute order does not matter. Both <columns
            // name='ID' type='Int'/> and <columns type='Int' name='ID'/> give columns[name=ID
            // type=Int]().
            IEnumerable<string> attributes = node.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value).OrderBy(s => s, StringComparer.Ordinal);
            // Child values are joined with no separator, so text split across several sections in
            // a different way still compares equal.
            return node.Name + "[" + string.Join(" ", attributes) + "](" + string.Join("", node.ChildNodes.Cast<XmlNode>().Select(Canon)) + ")";
        }

        static string[] CanonObjects(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Objects are sorted so that reordering objects does not matter. The page's own
            // attributes come first, as one string in document order.
            IEnumerable<string> objects = doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(Canon).OrderBy(s => s, StringComparer.Ordinal);
            return new[] { doc.DocumentElement.Attributes.Cast<XmlAttribute>().Aggregate("", (s, a) => s + a.Name + "=" + a.Value + " ") }.Concat(objects).ToArray();
        }

        [Fact]
        public void ManagerLoadsSavesAndLoadsAgain()
        {
            eDbOperator db = TestDb.Create();
            ConfigurationFile file = new ConfigurationFile(db);
            // Properties.xml lists P1 and Missing, but only P1.xml is stored, so Manager yields a
            // single page.
            file.Save("b1", "Properties.xml", "<template><page title='' name='P1' /><page title='' name='Missing' /></template>");
            file.Save("b1", "P1.xml", "<page id='p1' uiMode='standard' customUITo='' description='d'>"
                + "<obj type='DataEntity' name='emp' id='2' " + Base + " autoLoad='true' primaryKey='ID' foreignKey='' entityID='3' pageSize='10' url='' events='' />"
                + "<obj type='TextBox' name='name' id='7' " + InForm + " />"
                + "<obj type='Form' name='form' id='23' " + Base + " dataEntity='emp' itemsType='edit' items='name' /></page>");
            Manager manager = new Manager(db, "b1");
            xPage page = manager.Pages.Single();
            Assert.Equal("P1", page.Name);
            ((xTextBox)page.Objects["name"]).Label = "名字";
            manager.Save();
            manager.Init();
            page = manager.Pages.Single();
            Assert.Equal("p1", page.ID);
            Assert.Equal("standard", page.UIMode);
            Assert.Equal("名字", ((xTextBox)page.Objects["name"]).Label);
            // After reloading, the form's only item is the very object stored under name. Item
            // names are resolved to the page's objects, not copied.
            Assert.Same(page.Objects["name"], ((xForm)page.Objects["form"]).Items.Single());
        }

        [Fact]
        public void EveryObjectTypeRoundTrips()
        {
            xPage page = Load(AllTypes);
            string once = page.PageXml;
            // The first write must match the input in content. A second load and write must give
            // exactly the same text, so the output is stable.
            Assert.Equal(CanonObjects(AllTypes), CanonObjects(once));
            Assert.Equal(once, Load(once).PageXml);

            // Child objects come back in the order the form's items list gives them.
            Assert.Equal(new[] { "name", "pwd", "memo", "rich", "date", "file", "check", "combo", "dsdd", "rtdd" }, page.GetChildObjects("form").Select(o => o.Name));
            // Roots are the objects without a parent name. Since we has parentName='' and is a
            // root, an empty attribute loads as null.
            Assert.DoesNotContain(page.RootObjects, o => o.ParentName != null);
            Assert.Contains(page.RootObjects, o => o.Name == "we");
            // Names resolve in the order given rather than page order, and an empty list yields no
            // objects.
            Assert.Equal(new[] { "bar", "save" }, page.GetObjectsByName("bar,save").Select(o => o.Name));
            Assert.Empty(page.GetObjectsByName(""));
            // A page with no obj elements loads with an empty object map.
            Assert.Empty(Load("<page id='p' uiMode='' customUITo='' description=''/>").Objects);
        }

        [Fact]
        public void TextWithQuotesAndMarkupRoundTrips()
        {
            // The escaped text carries an apostrophe, an ampersand, angle brackets and a trailing
            // space. Each must be read as data and escaped again when written.
            const string text = "O&apos;Brien &amp; &lt;Co&gt; ";
            // Each script text now contains ]]> across two CDATA sections. The writer must keep
            // that sequence out of a single section for the XML to stay well formed.
            string xml = AllTypes.Replace("<![CDATA[", "<![CDATA[a[b[0]]]]><![CDATA[>1 ");
            // Prefixing makes each of these values start with the escaped text, the page id among
            // them.
            foreach (string attribute in new[] { "<page id='", "uiMode='", "description='", "text='", "header='", "label='", "title='", "rootNodeText='", "inputParams='" })
                xml = xml.Replace(attribute, attribute + text);
            xPage page = Load(xml);
            Assert.Equal(CanonObjects(xml), CanonObjects(page.PageXml));

            ((xGrid)page.Objects["grid"]).Columns.Add(new xGridColumn { Header = "O'Brien", Field = "Name" });
            xGridColumn added = ((xGrid)Load(page.PageXml).Objects["grid"]).Columns[1];
            Assert.Equal("O'Brien", added.Header);
            Assert.Equal(ControlType.TextBox, added.EditorType);
        }

        [Fact]
        public void RowEditFormFollowsAllowEdit()
        {
            xPage page = Load("<page id='p1' uiMode='' customUITo='' description=''>"
                + "<obj type='DataEntity' name='emp' id='2' " + Base + " autoLoad='true' primaryKey='ID' foreignKey='' entityID='3' pageSize='10' url='' events='' />"
                + "<obj type='Grid' name='grid' id='15' " + Base + " dataEntity='emp' width='100%' height='300' events='' allowEdit='true'>"
                + "<columns header='部门' editorType='ComboBox' filterType='TextBox' displayField='DeptID_' field='DeptID' />"
                + "<columns header='单位' editorType='RecursionTreeDropDown' filterType='TextBox' displayField='UnitID_' field='UnitID' />"
                + "<columns header='岗位' editorType='DataSetDropDown' filterType='TextBox' displayField='PostID_' field='PostID' /></obj></page>");
            // The page is written and loaded once before the checks, so the generated form must
            // itself survive a round trip.
            page = Load(page.PageXml);
            xGrid grid = (xGrid)page.Objects["grid"];
            xForm form = (xForm)page.Objects["grid_form"];
            Assert.Same(form, grid.RowEditForm);
            // The form holds one control per grid column, in column order, each typed by that
            // column's editor type and each recording the grid as its creator.
            Assert.Equal(new[] { "ComboBox", "RecursionTreeDropDown", "DataSetDropDown" }, form.Items.Select(o => o.Type));
            Assert.All(form.Items, o => Assert.Equal("grid", o.CreatorName));

            // Turning editing off must drop the generated form and every object named with the
            // grid_ prefix from the written XML.
            grid.AllowEidt = false;
            string xml = page.PageXml;
            Assert.DoesNotContain("grid_", xml);
            // A reload then has no grid_form object at all.
            Assert.False(Load(xml).Objects.ContainsKey("grid_form"));
        }

        [Fact]
        public void PageXmlWritesDependenciesFirst()
        {
            xPage page = Load(AllTypes);
            xDataEntity added = (xDataEntity)page.GetObject("DataEntity");
            added.Name = "added";
            added.PageSize = 5;
            // The object is added under its new name, and the existing grid is pointed at it, so
            // the grid now depends on an object added after it.
            page.Objects.Add(added.Name, added);
            ((xGrid)page.Objects["grid"]).DataEntity = added;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(page.PageXml);
            // Element order in the written XML is taken as each object's position.
            string[] order = doc.DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("name")).ToArray();
            foreach (IObject obj in page.Objects.Values)
            {
                // DependObjects is a comma-separated list of names, and empty entries are skipped.
                // Every named object must be written before the object that needs it.
                foreach (string depend in obj.DependObjects.Split(',').Where(d => d != ""))
                    Assert.True(Array.IndexOf(order, depend) < Array.IndexOf(order, obj.Name), depend + " before " + obj.Name);
            }
        }

        [Fact]
        public void ReportBindingsSplitIntoTriples()
        {
            xReport report = (xReport)Load(AllTypes).Objects["report"];
            // bindingList 1,2,name,3,4,date splits into groups of three: row 1, cell 2, element
            // name, then row 3, cell 4, element date.
            Assert.Equal(new[] { "1,2,name", "3,4,date" }, report.BindingItems.Select(b => b.RowIndex + "," + b.CellIndex + "," + b.ElementName));
            report.BindingItems = new List<xReportBindingItem> { new xReportBindingItem(5, 6, "memo") };
            // Assigning the list rewrites the attribute from the items, in the same row, cell,
            // element order.
            Assert.Contains("bindingList='5,6,memo'", report.Xml);
            report.BindingItems = new List<xReportBindingItem>();
            Assert.Empty(report.BindingItems);
            // An empty list leaves the attribute out of the written XML entirely.
            Assert.DoesNotContain("bindingList", report.Xml);
        }
    }
}
