/*
 * Adjusts the standard collection editor used for xMultiTableTree.Layers and opens it as a modal
 * dialog. New items are always xMultiTableTreeLayer, and the list can select only one item at a
 * time. Each list entry is labelled by its DisplayField, or "new" while that is null. When the
 * dialog is shown, every PropertyGrid in it gets its help pane switched on.
 */
using System;

namespace altaTec.XmlConfiguration
{
    public class xMultiTableTreeLayerEditor : System.ComponentModel.Design.CollectionEditor
    {
        /// <summary>
        /// The type passed in is the property's type, here the list of layers, which the base class
        /// edits.
        /// </summary>
        public xMultiTableTreeLayerEditor(Type t)
            : base(t)
        {
        }
        protected override object CreateInstance(System.Type itemType)
        {

            return base.CreateInstance(itemType);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }
        protected override string GetDisplayText(object value)
        {
            // The is check guards the cast. An empty DisplayField still shows as "", because only
            // null falls through to "new".
            if (value is xMultiTableTreeLayer && ((xMultiTableTreeLayer)value).DisplayField != null)
            {
                return ((xMultiTableTreeLayer)value).DisplayField;
            }
            else
            {
                return "new";
            }
        }
        protected override bool CanSelectMultipleInstances()
        {
            // The item list allows only one selection at a time.
            return false;
        }
        protected override System.Type CreateCollectionItemType()
        {
            // Fixes the item type, so the add button always creates an xMultiTableTreeLayer.
            return typeof(xMultiTableTreeLayer);
        }

        protected override System.ComponentModel.Design.CollectionEditor.CollectionForm CreateCollectionForm()
        {
            System.ComponentModel.Design.CollectionEditor.CollectionForm frm = base.CreateCollectionForm();
            // Handling Shown waits until the form and its child controls, the property grid among
            // them, have been created.
            frm.Shown += delegate(object sender, EventArgs e)
            {
                ShowDescription(frm);
            };
            return frm;
        }

        /// <summary>
        /// Recurses depth first through the whole control tree, so a property grid at any depth is
        /// found.
        /// </summary>
        private static void ShowDescription(System.Windows.Forms.Control control)
        {
            System.Windows.Forms.PropertyGrid propertyGrid = control as System.Windows.Forms.PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.HelpVisible = true;
            foreach (System.Windows.Forms.Control c in control.Controls)
            {
                ShowDescription(c);
            }
        }
       
    }
}
