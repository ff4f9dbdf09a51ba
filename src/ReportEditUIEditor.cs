/*
 * Lets a property grid pick a report file through a modal open-file dialog. Only the chosen file's
 * name, without its folder, becomes the value. The paired converter adds nothing to a plain string
 * converter.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 报表文件转换器
    /// </summary>
    class ReportEditStringEditor : StringConverter
    {
    }
    /// <summary>
    /// 报表文件编辑器
    /// </summary>
    class ReportEditUIEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context,
        System.IServiceProvider provider, object value)
        {
            //获取编辑服务
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(
                   typeof(IWindowsFormsEditorService));
            if (edSvc != null)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Cancelling the dialog keeps the old value. Choosing reports\emp.rpt
                        // stores only emp.rpt.
                        value = System.IO.Path.GetFileName(dialog.FileName);
                    }
                }
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //弹出选择文件对话框
            return UITypeEditorEditStyle.Modal;
        }
    }
}
