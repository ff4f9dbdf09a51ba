-- Data entities: C01 id, C02 name, C03 description, C04 primary key, C05 data source id, C06 page size ('' for the default).
create table if not exists _A01 (
    C01 text primary key,
    C02 text not null,
    C03 text not null default '',
    C04 text not null default '',
    C05 text not null default '0',
    C06 text not null default ''
);

-- Fields of a data entity, read in the order they were stored: C01 entity id, C02 alias, C03 description,
-- C04 data type, C05 field type, C06 list display ('true' or 'false'), C07 display format, C08 validator,
-- C09 default value, C10 edit control type, C11 query control type, C12 edit control properties XML,
-- C13 query control properties XML, C14 relation entity id.
create table if not exists _A02 (
    C01 text not null,
    C02 text not null,
    C03 text not null default '',
    C04 text not null default 'String',
    C05 text not null default 'Normal',
    C06 text not null default 'true',
    C07 text not null default '',
    C08 text not null default '',
    C09 text not null default '',
    C10 text not null default 'TextBox',
    C11 text not null default 'TextBox',
    C12 text not null default '',
    C13 text not null default '',
    C14 text not null default ''
);

-- Configuration files: C01 business id ('' for the files every business shares), C02 file name, C03 text.
create table if not exists _A04 (
    C01 text not null default '',
    C02 text not null,
    C03 text not null,
    primary key (C01, C02)
);

-- Shared control templates that the Maker expands for each drop-down control.
insert or replace into _A04 (C01, C02, C03) values ('', 'DataSetDropDown.xml', '<template>
<obj type="DataEntity" name="$DataSetDropDownName_data" id="" description="" allowModify="true" autoLoad="false" pageSize="10" primaryKey="" foreignKey="" url="" entityID="" events="" />
<obj type="Toolbar" name="$DataSetDropDownName_toolbar" id="" description="" allowModify="true" items="" />
<obj type="Grid" name="$DataSetDropDownName_grid" id="" description="" allowModify="true" dataEntity="$DataSetDropDownName_data" width="100%" height="auto" events="" hasPagingToolbar="true" />
<obj type="GridPanel" name="$DataSetDropDownName_gridPanel" id="" description="" allowModify="true" autoResize="true" grid="$DataSetDropDownName_grid" toolbar="$DataSetDropDownName_toolbar" width="100%" height="100%" title="" />
</template>');

insert or replace into _A04 (C01, C02, C03) values ('', 'RecursionTreeDropDown.xml', '<template>
<obj type="DataEntity" name="$ControlName_data" id="" description="" allowModify="true" autoLoad="true" pageSize="10" primaryKey="" foreignKey="" url="" entityID="" events="" />
<obj type="Tree" name="$ControlName_tree" id="" description="" allowModify="true" events="" />
<obj type="RecursionTree" name="$ControlName_controller" id="" description="" allowModify="true" primaryKeyField="" foreignKeyField="" displayField="" dataEntity="$ControlName_data" tree="$ControlName_tree" />
<obj type="Panel" name="$ControlName_panel" id="" description="" allowModify="true" width="100%" height="100%" title="" item="$ControlName_tree" />
</template>');
