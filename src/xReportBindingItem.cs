/*
 * Ties a report cell, given by row and cell index, to an element name. The parameterless
 * constructor leaves both indexes 0 and the name null, while the other constructor sets all three.
 * Nothing here checks the indexes.
 */
namespace altaTec.XmlConfiguration
{
    public class xReportBindingItem
    {
        int rowIndex;
        int cellIndex;
        string elementName;
        public xReportBindingItem() { }
        public xReportBindingItem(int rowIndex, int cellIndex, string elementName)
        {
            this.cellIndex = cellIndex;
            this.rowIndex = rowIndex;
            this.elementName = elementName;
        }
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }
        public int CellIndex
        {
            get { return cellIndex; }
            set { cellIndex = value; }
        }
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }
    }
}
