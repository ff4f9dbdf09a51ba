/*
 * Checks the data layer against a fresh database from TestDb. The tests cover positional parameter
 * binding, the replace and shared-file rules of configuration files, reading entities and foreign
 * keys, and the property-grid converters of a page and a grid column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using altaTec.Data;
using altaTec.DAL;
using altaTec.Design;
using Xunit;

namespace altaTec.XmlConfiguration.Tests
{
    public class DataTests
    {
        [Fact]
        public void ValuesBindInOrder()
        {
            eDbOperator db = TestDb.Create();
            // Pasted into the SQL, the apostrophe would end a quoted literal. Bound as a
            // parameter, it is stored and read back unchanged.
            db.ExecuteNonQuery("insert into _A01 (C01,C02,C03) values (?,?,?)", "1", "Dept", "O'Brien's");
            Assert.Equal("O'Brien's", db.ExecuteTable("select C03 from _A01 where C02=?", "Dept").Rows[0][0]);
        }

        [Fact]
        public void ConfigurationFileReplacesAndReadsSharedRowOnly()
        {
            eDbOperator db = TestDb.Create();
            ConfigurationFile file = new ConfigurationFile(db);
            file.Save("b1", "a.xml", "<one/>");
            // A second save with the same business id and file name replaces the first, so exactly
            // one row remains and it holds the later text.
            file.Save("b1", "a.xml", "<two/>");
            DataTable rows = db.ExecuteTable("select C03 from _A04 where C01='b1' and C02='a.xml'");
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("<two/>", rows.Rows[0][0]);
            // The only row so far belongs to b1. The shared lookup only matches an empty business
            // id, so it finds nothing and returns null.
            Assert.Null(file.GetFileText("a.xml"));
            file.Save("", "a.xml", "<shared/>");
            Assert.Equal("<shared/>", file.GetFileText("a.xml"));
        }

        [Fact]
        public void DataEntityManagerReadsEntityAndForeignKey()
        {
            eDbOperator db = TestDb.Create();
            // Dept has page size 20 and Emp an empty one. Among Emp's fields, DeptID is a Relation
            // field whose related entity is 1.
            db.ExecuteNonQuery("insert into _A01 (C01,C02,C03,C04,C05,C06) values ('1','Dept','部门','ID','0','20'),('2','Emp','员工','ID','0','')");
            db.ExecuteNonQuery("insert into _A02 (C01,C02,C03,C04,C05,C06,C10,C11,C12,C14) values "
                + "('2','ID','编号','Int','Normal','false','TextBox','TextBox','',''),"
                + "('2','DeptID','部门','Int','Relation','true','ComboBox','TextBox','<ValueField value=\"Dept.ID\"/>','1'),"
                + "('2','Name','姓名','String','Normal','true','TextBox','TextBox','','')");
            DataEntityManager manager = new DataEntityManager();
            DataEntity emp = manager.CreateDataEntity("2", db);
            Assert.Equal("Emp", emp.Name);
            Assert.Equal("", emp.pageSize);
            // Fields come back in the order they were inserted, which the rowid ordering
            // guarantees.
            Assert.Equal(new[] { "ID", "DeptID", "Name" }, emp.Fields.Select(f => f.Alias));
            DataField dept = emp.Fields[1];
            Assert.Equal(DataFieldType.Relation, dept.FieldType);
            Assert.Equal(ControlType.ComboBox, dept.EditControlType);
            Assert.True(dept.ListDisplay);
            Assert.False(emp.Fields[0].ListDisplay);
            Assert.Equal("1", dept.RelationObjectID);
            Assert.Equal("<ValueField value=\"Dept.ID\"/>", dept.EditControlPropertiesXml);
            // ID is Emp's primary key, so the edit fields leave it out and keep the other two in
            // order.
            Assert.Equal(new[] { "DeptID", "Name" }, emp.GetEditFields().Select(f => f.Alias));
            Assert.Equal("DeptID", manager.GetForeignKey("1", "2", db));
            // Reversed, no Relation field of entity 1 points at entity 2, so the result is the
            // empty string.
            Assert.Equal("", manager.GetForeignKey("2", "1", db));
            Exception e = Assert.Throws<Exception>(() => manager.CreateDataEntity("99", db));
            Assert.Contains("99", e.Message);
        }

        [Fact]
        public void PropertyGridConverters()
        {
            // UIMode's converter offers exactly the two modes, in this order, and allows no other
            // value.
            TypeConverter uiMode = TypeDescriptor.GetProperties(typeof(xPage))["UIMode"].Converter;
            Assert.True(uiMode.GetStandardValuesExclusive());
            Assert.Equal(new object[] { "standard", "custom" }, new System.Collections.ArrayList(uiMode.GetStandardValues()).ToArray());
            TypeConverter width = TypeDescriptor.GetProperties(typeof(xGridColumn))["Width"].Converter;
            // Width parsing keeps the number of a unit value and turns text without one into auto.
            // Writing back adds px, so 80px reads as 80 and 80 writes as 80px.
            Assert.Equal("80", width.ConvertFrom("80px"));
            Assert.Equal("12", width.ConvertFrom("12pt"));
            Assert.Equal("auto", width.ConvertFrom("abc"));
            Assert.Equal("80px", width.ConvertTo("80", typeof(string)));
        }
    }
}
