namespace altaTec.Design
{
    /// <summary>
    /// 控件类型
    /// Each name is the class name of a control without its "x" prefix, for example ComboBox for
    /// xComboBox.
    /// </summary>
    public enum ControlType
    {
        TextBox,
        PasswordTextBox,
        MultiLineTextBox,
        RichTextEditor,
        Calendar,
        CheckBox,
        FileUpload,
        ComboBox,
        DataSetDropDown,
        RecursionTreeDropDown
    }
}
