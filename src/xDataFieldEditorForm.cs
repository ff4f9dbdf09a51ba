/*
 * Dialog that lists the fields of Common.currentDataEntity by description and returns the chosen
 * field name in selectedValue. Double-clicking an entry, or pressing OK with an entry selected,
 * closes the dialog with DialogResult.OK; Cancel closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
namespace altaTec.XmlConfiguration
{
	public partial class xDataFieldEditorForm : Form
	{       
		public xDataEntity dataEntity;		
		public xDataFieldEditorForm()
		{
			
			InitializeComponent();	
			listBox1.DoubleClick += listBox1_DoubleClick;		
		}		

        
        /// <summary>
        /// Set this before showing the dialog to preselect the matching field name on load. It is
        /// replaced by the chosen field name on OK.
        /// </summary>
        public string selectedValue = "";
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	Close();
		}
		private void btnOk_Click(System.Object sender, System.EventArgs e)
		{
      		// With nothing selected, OK does nothing and the dialog stays open.
      		if (listBox1.SelectedItems.Count == 0 )		    
        	{
        		return;		  
        	}        	
        	selectedValue = ((ListItem)listBox1.SelectedItem).Value.ToString();        
        	DialogResult = System.Windows.Forms.DialogResult.OK;
        	Close();
		}

		
		private void listBox1_DoubleClick(object sender, EventArgs e)
		{
      		if (listBox1.SelectedItems.Count == 0 )		    
        	{
        		return;		  
        	}        	
        	selectedValue = ((ListItem)listBox1.SelectedItem).Value.ToString();        
        	DialogResult = System.Windows.Forms.DialogResult.OK;
        	Close();
		}

		private void xDataFieldEditorForm_Load(object sender, EventArgs e)
		{

      		// Without a current entity, the message is shown and the list is left unfilled.
      		if (Common.currentDataEntity==null)
      		{
      			MessageBox.Show("未设置当前关联的数据实体！");
      			return;
      		}
            listBox1.Items.Clear();
            xDataEntity dataEntity=Common.currentDataEntity ;
            listBox1.DisplayMember="Text";
            listBox1.ValueMember="Value";

            foreach (xDataField field in dataEntity.Fields)
            {
                listBox1.Items.Add(new ListItem(field.Description, field.Name));		
            }

            // Selects the first entry whose field name equals selectedValue; if none matches,
            // nothing is selected.
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                if (((ListItem)listBox1.Items[i]).Value.ToString() == selectedValue)
                {
                    listBox1.SetSelected(i, true);
                    break;
           
                }
            }

			
		}
        

	}
}
