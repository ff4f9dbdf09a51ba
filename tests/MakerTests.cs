/*
 * Checks page generation from the Staff template on the TestDb fixture. The tests cover which
 * files MakeFile stores for business b1, what TemplateManager lists, which controls relation
 * fields get, how a detail entity gets its foreign key, and that RemarkFile rewrites only the page
 * XML. Each test builds its own maker and database through TestDb.CreateMaker, so no state passes
 * between tests.
 */
using System.IO;
using System.Linq;
using System.Text;
using altaTec.Data;
using altaTec.DAL;
using altaTec.Design;
using Xunit;

namespace altaTec.XmlConfiguration.Tests
{
    public class MakerTests
    {
        /// <summary>
        /// Reads the stored text of one of b1's files. A missing file makes Rows[0] throw, so each
        /// read also checks that the file exists.
        /// </summary>
        static string Stored(eDbOperator db, string fileName)
        {
            return (string)db.ExecuteTable("select C03 from _A04 where C01='b1' and C02=?", fileName).Rows[0][0];
        }

        [Fact]
        public void MakeFileStoresPagesLayoutsAndProperties()
        {
            eDbOperator db;
            TestDb.CreateMaker(out db).MakeFile();
            string edit = Stored(db, "EmpEdit.xml");
            // Edit controls are named by position. The three relation fields get edit_e_1 to
            // edit_e_3, each a different drop-down type.
            Assert.Contains("type='ComboBox' name='edit_e_1'", edit);
            Assert.Contains("type='DataSetDropDown' name='edit_e_2'", edit);
            Assert.Contains("type='RecursionTreeDropDown' name='edit_e_3'", edit);
            Assert.Contains("name='leaveGrid_form'", Stored(db, "EmpList.xml"));
            Assert.Contains("<title>员工列表</title>", Stored(db, "EmpList.html"));
            // The stored html must equal the template's file read as gb2312. Its .standard copy
            // must be identical, which keeps the generated layout alongside the page's own.
            Assert.Equal(File.ReadAllText(Path.Combine(TestDb.TemplatesPath, "Functions", "Staff", "EmpList.html"), Encoding.GetEncoding("gb2312")), Stored(db, "EmpList.html"));
            Assert.Equal(Stored(db, "EmpList.html"), Stored(db, "EmpList.html.standard"));
            // Properties.xml lists each generated page by title and name.
            Assert.Contains("<page title=\"员工编辑\" name=\"EmpEdit\" />", Stored(db, "Properties.xml"));
        }

        [Fact]
        public void TemplateManagerListsTemplatesAndEntities()
        {
            TemplateManager manager = new TemplateManager();
            // Single() fails if the Functions folder holds anything other than exactly one
            // template.
            Template template = manager.Load(TestDb.TemplatesPath + @"\Functions").Single();
            Assert.Equal("Staff", template.Name);
            Assert.Equal("员工与请假", template.Description);
            // Entities come in the template's order, each with its name and description.
            Assert.Equal(new[] { "Emp:员工", "Leave:请假" }, manager.GetDataEntities("Staff").Select(e => e.Name + ":" + e.Description));
        }

        [Fact]
        public void RelationFieldsGetTheirControls()
        {
            eDbOperator db;
            xPage page = TestDb.CreateMaker(out db).GetPage("EmpEdit");
            xComboBox combo = (xComboBox)page.Objects["edit_e_1"];
            // The combo box reads its items from a separate data-entity object named after the
            // field, DeptID_entity. That object refers to entity 1 and exposes its fields.
            Assert.Same(page.Objects["DeptID_entity"], combo.ItemsDataEntity);
            Assert.Equal("1", combo.ItemsDataEntity.EntityID);
            Assert.Equal(new[] { "ID", "Name", "ParentID" }, combo.ItemsDataEntity.Fields.Select(f => f.Name));
            Assert.Equal("ID", combo.ValueField);
            Assert.Equal("Name", combo.DisplayField);
            Assert.True(combo.HasTextField);

            xDataSetDropDown dataSet = (xDataSetDropDown)page.Objects["edit_e_2"];
            Assert.Same(page.Objects["edit_e_2_gridPanel"], dataSet.GridPanel);
            // The data-set drop-down lists entity 2 in a grid that shows only Name. It stores ID
            // as the value and writes the display text into PostID_.
            Assert.Equal("2", dataSet.GridPanel.Grid.DataEntity.EntityID);
            Assert.Equal(new[] { "Name" }, dataSet.GridPanel.Grid.Columns.Select(c => c.Field));
            Assert.Equal("ID", dataSet.ValueField);
            Assert.Equal("Name", dataSet.DisplayField);
            Assert.Equal("PostID_", dataSet.TextField);

            xRecursionTreeDropDown tree = (xRecursionTreeDropDown)page.Objects["edit_e_3"];
            Assert.Same(page.Objects["edit_e_3_panel"], tree.TreePanel);
            // The tree drop-down's controller walks from ID to ParentID over a data-entity object
            // of its own and shows Name.
            Assert.Same(page.Objects["edit_e_3_data"], tree.TreeController.DataEntity);
            Assert.Equal("ID", tree.TreeController.PrimaryKeyField);
            Assert.Equal("ParentID", tree.TreeController.ForeignKeyField);
            Assert.Equal("Name", tree.TreeController.DisplayField);

            xDataEntity emp = (xDataEntity)page.Objects["Emp"];
            // Each relation field is followed by a companion field with a trailing underscore.
            // That companion is Virtual and holds the display text.
            Assert.Equal(new[] { "ID", "Name", "DeptID", "DeptID_", "PostID", "PostID_", "UnitID", "UnitID_" }, emp.Fields.Select(f => f.Name));
            Assert.Equal(DataFieldType.Virtual, emp.GetField("DeptID_").FieldType);
        }

        [Fact]
        public void DetailEntityGetsForeignKey()
        {
            eDbOperator db;
            xPage page = TestDb.CreateMaker(out db).GetPage("EmpList");
            // Leave is the detail of Emp, so it carries EmpID as its foreign key and Emp has none.
            // The detail grid's first column shows the EmpID_ text.
            Assert.Equal("EmpID", ((xDataEntity)page.Objects["Leave"]).ForeignKey);
            Assert.Equal("", ((xDataEntity)page.Objects["Emp"]).ForeignKey);
            Assert.Equal("EmpID_", ((xGrid)page.Objects["leaveGrid"]).Columns[0].DisplayField);

            // Leave is loaded first as a relation of Emp here, and still gets its foreign key.
            Maker maker = TestDb.CreateMaker(out db, "insert into _A02 (C01, C02, C03, C04, C05, C06, C10, C11, C12, C14) values ('3', 'LastLeaveID', '最近请假', 'Int', 'Relation', 'false', 'TextBox', 'TextBox', '', '4')");
            Assert.Equal("EmpID", ((xDataEntity)maker.GetPage("EmpList").Objects["Leave"]).ForeignKey);
        }

        [Fact]
        public void RemarkFileRewritesPageXmlOnly()
        {
            eDbOperator db;
            Maker maker = TestDb.CreateMaker(out db);
            maker.MakeFile();
            ConfigurationFile file = new ConfigurationFile(db);
            // Both the page XML and the html are overwritten by hand before RemarkFile runs.
            file.Save("b1", "EmpEdit.xml", "<page/>");
            file.Save("b1", "EmpEdit.html", "edited");
            maker.RemarkFile();
            // The generated edit_e_0 control is back, so RemarkFile rebuilt the page XML, while
            // the hand-edited html stays as it was.
            Assert.Contains("name='edit_e_0'", Stored(db, "EmpEdit.xml"));
            Assert.Equal("edited", Stored(db, "EmpEdit.html"));
        }
    }
}
