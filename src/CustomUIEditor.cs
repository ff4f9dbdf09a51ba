/*
 * Gives a property grid its behaviour for a page's UI mode. The string converter limits the value
 * to the two modes "standard" and "custom". The drop-down editor shows those same modes in a list
 * box, built from the converter's own GetStandardValues so the two lists cannot drift apart. A
 * click on the list closes the drop-down and the picked item becomes the new value.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 界面模式转换器
    /// "standard" is the generated layout, kept as the page's .html.standard; "custom" is a layout
    /// of the designer's own.
    /// </summary>
    class CustomUIStringEditor : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Exclusive means the grid accepts only the listed values and no typed text, so the mode
        /// can only be one of the two strings below.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        //返回可选列表
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new string[] { "standard", "custom" });
        }
    }
    /// <summary>
    /// 界面模式编辑器
    /// </summary>
    class CustomUIEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context,
        System.IServiceProvider provider, object value)
        {
            //获取编辑服务
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(
                   typeof(IWindowsFormsEditorService));
            // Without the Windows Forms editor service, for example when no property grid hosts
            // the edit, the value is returned unchanged.
            if (edSvc != null)
            {
                using (ListBox listBox = new ListBox())
                {
                    // A new converter is created only to read the list. Its GetStandardValues
                    // ignores the context, so this gives the same two strings as the property's
                    // converter.
                    foreach (object mode in new CustomUIStringEditor().GetStandardValues(context))
                    {
                        listBox.Items.Add(mode);
                    }
                    // This preselects the current mode. A value that is not in the list leaves
                    // nothing selected.
                    listBox.SelectedItem = value;
                    listBox.Click += delegate { edSvc.CloseDropDown(); };
                    // DropDownControl blocks until the drop-down closes, either through the click
                    // handler or when the user leaves it. That is why the selection is read only
                    // after this call returns.
                    edSvc.DropDownControl(listBox);
                    // Closing the list without a pick keeps the value.
                    if (listBox.SelectedItem != null)
                    {
                        value = listBox.SelectedItem;
                    }
                }
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //在属性下方弹出列表
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
