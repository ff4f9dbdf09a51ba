/*
 * Declares the contracts for configuration elements: a named field with a data type, a control
 * that binds an IObject to a field and a data entity with label and size settings, and a list
 * control that draws its items from a data entity.
 */
using System;
using altaTec.Design;

namespace altaTec.XmlConfiguration
{
    public interface IDataField
    {
        string Name { get; set; }
        string Type { get; }
        string DataType { get; set; }
        string Xml { get; }
    }

    public interface IControl : IObject
    {
        string Field { get; set; }
        xDataEntity DataEntity { get; set; }
        string Label { get; set; }
        string Style { get; set; }
        string Width { get; set; }
        string Height { get; set; }
        string LabelWidth { get; set; }
        bool HasTextField { get; set; }
        string ValueLinkage { get; set; }
    }

    public interface IListControl
    {
        xDataEntity ItemsDataEntity { get; set; }
    }
}
