/*
 * Holds a template's name and description as two plain read-write properties over private fields,
 * with no other logic.
 */
using System.ComponentModel;


namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 模板类
    /// </summary>
    public class Template
    {
        private string name;
        private string description;
        #region 构造函数和方法
        public Template ()
        {
        }
        




        #endregion
        #region 公用属性

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        #endregion
    }
}
