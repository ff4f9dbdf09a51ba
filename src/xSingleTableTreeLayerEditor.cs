/*
 * Collection editor that the property grid opens as a modal dialog for a single-table tree's layer
 * list. It creates xSingleTableTreeLayer items, labels each one by its DisplayField, and turns on
 * the description pane of every property grid inside the dialog once the dialog is shown.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using altaTec.XmlConfiguration;

namespace altaTec.XmlConfiguration
{
    public class xSingleTableTreeLayerEditor : CollectionEditor
    {
        public xSingleTableTreeLayerEditor(Type t) : base(t)
        {
        }
       
        protected override object CreateInstance(Type itemType)
        {
           
            return base.CreateInstance(itemType);
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            
    
            return base.EditValue(context, provider, value);
           
        }
        public override  bool GetPaintValueSupported(ITypeDescriptorContext context)
        {	
            return false;
        }
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        protected override string GetDisplayText(object value)
        {
            // Layers that have no DisplayField yet, such as newly added ones, are listed as "new",
            // as is any other value.
            if (value is xSingleTableTreeLayer && ((xSingleTableTreeLayer)value).DisplayField!=null)
            {
                return ((xSingleTableTreeLayer)value).DisplayField;
            }
            else

            {
                return "new";
            }
        }
        /// <summary>
        /// Only one layer can be selected in the dialog's list at a time.
        /// </summary>
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }
        protected override Type CreateCollectionItemType()
        {
            return typeof(xSingleTableTreeLayer);
        }

        /// <summary>
        /// After the dialog is shown, ShowDescription walks its control tree recursively and sets
        /// HelpVisible on each PropertyGrid it finds, so property descriptions appear below the
        /// grid.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm frm = base.CreateCollectionForm();
            frm.Shown+=delegate(Object sender,EventArgs e)
            {
                ShowDescription(frm);
            };
            return frm;
        }
        
        private static void ShowDescription(Control control)
        {
            PropertyGrid grid = control as PropertyGrid;
            if (grid != null)
                grid.HelpVisible = true;
            foreach (Control child in control.Controls)
            {
                ShowDescription(child);
            }
        }
    }
}
