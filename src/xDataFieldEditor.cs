/*
 * Makes a PropertyGrid property open xDataFieldEditorForm as a modal dialog; xGridColumn.Field
 * uses it through its Editor attribute. The current value is passed to the form, and the form's
 * selectedValue replaces it only when the dialog closes with OK.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 字段编辑器
    /// </summary>
    class xDataFieldEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context,
        System.IServiceProvider provider, object value)
        {
            //获取编辑服务
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(
                   typeof(IWindowsFormsEditorService));

            // Without the Windows Forms editor service, such as outside a property grid, the value
            // comes back unchanged and no dialog opens.
            if (edSvc != null)
            {
                using (xDataFieldEditorForm editor = new xDataFieldEditorForm())
                {
                    editor.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    // Convert.ToString turns a null value into "".
                    editor.selectedValue = System.Convert.ToString(value);
                    if (editor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        value = editor.selectedValue;
                    }
                }
            }
            return value;
        }
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            //让属性窗口随着属性的选对话框 
            return UITypeEditorEditStyle.Modal;
        }
    }
}
