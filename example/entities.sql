-- Sample entity definitions: departments (a tree through ParentID), posts, employees, and their leave records.
insert into _A01 (C01, C02, C03, C04) values
    ('1', 'Dept', '部门', 'ID'),
    ('2', 'Post', '岗位', 'ID'),
    ('3', 'Emp', '员工', 'ID'),
    ('4', 'Leave', '请假', 'ID');

insert into _A02 (C01, C02, C03, C04, C05, C06, C10, C11, C12, C14) values
    ('1', 'ID', '编号', 'Int', 'Normal', 'false', 'TextBox', 'TextBox', '', ''),
    ('1', 'Name', '名称', 'String', 'Normal', 'true', 'TextBox', 'TextBox', '', ''),
    ('1', 'ParentID', '上级', 'Int', 'Normal', 'false', 'TextBox', 'TextBox', '', ''),
    ('2', 'ID', '编号', 'Int', 'Normal', 'false', 'TextBox', 'TextBox', '', ''),
    ('2', 'Name', '名称', 'String', 'Normal', 'true', 'TextBox', 'TextBox', '', ''),
    ('3', 'ID', '编号', 'Int', 'Normal', 'false', 'TextBox', 'TextBox', '', ''),
    ('3', 'Name', '姓名', 'String', 'Normal', 'true', 'TextBox', 'TextBox', '', ''),
    ('3', 'DeptID', '部门', 'Int', 'Relation', 'true', 'ComboBox', 'TextBox', '<ValueField value="Dept.ID"/><DisplayField value="Dept.Name"/>', '1'),
    ('3', 'PostID', '岗位', 'Int', 'Relation', 'true', 'DataSetDropDown', 'TextBox', '<ValueField value="Post.ID"/><DisplayField value="Post.Name"/>', '2'),
    ('3', 'UnitID', '单位', 'Int', 'Relation', 'false', 'RecursionTreeDropDown', 'TextBox', '<PrimaryKeyField value="Dept.ID"/><ForeignKeyField value="Dept.ParentID"/><DisplayField value="Dept.Name"/>', '1'),
    ('4', 'ID', '编号', 'Int', 'Normal', 'false', 'TextBox', 'TextBox', '', ''),
    ('4', 'EmpID', '员工', 'Int', 'Relation', 'true', 'TextBox', 'TextBox', '', '3'),
    ('4', 'StartDate', '开始日期', 'Date', 'Normal', 'true', 'Calendar', 'Calendar', '', ''),
    ('4', 'Days', '天数', 'Int', 'Normal', 'true', 'TextBox', 'TextBox', '', '');
