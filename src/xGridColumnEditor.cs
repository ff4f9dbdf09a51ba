/*
 * Provides a design-time collection editor for xGridColumn items, opened as a modal dialog from
 * the property grid. It creates only xGridColumn entries, allows one item to be selected in the
 * list at a time, and labels each item as Header[Field]. Creating, editing and the form itself are
 * left to CollectionEditor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace altaTec.XmlConfiguration
{
    class xGridColumnEditor: CollectionEditor
    {
        public xGridColumnEditor(Type type) : base(type) { }
        protected override object CreateInstance(Type itemType)
        {
            return base.CreateInstance(itemType);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }

        /// <summary>
        /// No preview picture is painted next to the value in the grid.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
        //自定义显示按钮
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// A column whose Field is null, such as one just added, is listed as "new". A column with
        /// Header Name and Field id is listed as Name[id].
        /// </summary>
        protected override string GetDisplayText(object value)
        {
            if (value is xGridColumn && ((xGridColumn)value).Field != null)
            {
                xGridColumn e = (xGridColumn)value;
                return string.Format("{0}[{1}]", e.Header, e.Field);
            }
            else
            {
                return "new";
            }
        }

        /// <summary>
        /// Only one item in the list can be selected at a time.
        /// </summary>
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }

        /// <summary>
        /// The Add button creates only xGridColumn instances.
        /// </summary>
        protected override Type CreateCollectionItemType()
        {
            return typeof(xGridColumn);
        }

        protected override CollectionEditor.CollectionForm CreateCollectionForm()
        {
            return base.CreateCollectionForm();
        }
    }
}
