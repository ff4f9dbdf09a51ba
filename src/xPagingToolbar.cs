/*
 * Provides a toolbar object tied to one data entity. Init looks up the entity named by the
 * required dataEntity attribute through the page and casts it to xDataEntity, so any other object
 * type throws InvalidCastException. Xml writes that entity's name back.
 */
using System;

namespace altaTec.XmlConfiguration
{
    public class xPagingToolbar : xObject, IObject
    {
        public xPagingToolbar()
        {
        }

        string type = "PagingToolbar";

        xDataEntity dataEntity = null;

        public override void Init(System.Xml.XmlNode node)
        {
            base.Init(node);

            dataEntity = (xDataEntity)this.Page.CreateObject(node.Attributes["dataEntity"].InnerText);
        }

        [System.ComponentModel.DisplayName("控件类型")]
        [System.ComponentModel.ReadOnly(true)]
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";

                xml += "type='PagingToolbar' ";

                xml += base.GetXml();

                // Throws NullReferenceException if Init has not set the data entity.
                xml += "dataEntity='" + dataEntity.Name + "' ";

                xml += "/>";

                return xml;
            }
        }
    }
}
