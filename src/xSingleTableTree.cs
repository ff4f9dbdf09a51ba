/*
 * Describes a tree object that ties a data entity and a tree control together and keeps a list of
 * layers, each naming a display field and a value field. Init resolves the entity and tree by name
 * through Page.CreateObject and reads one layer per "layers" child node. Xml writes the same
 * attributes and child nodes back, so a saved object reloads with the same layers and root
 * settings.
 */
using System;
using System.Collections.Generic;
using altaTec.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Security;


namespace altaTec.XmlConfiguration
{
    public class xSingleTableTree : xObject, IObject
    {
        private string type = "SingleTableTree";
        private xDataEntity dataEntity = null;
        private xTree tree = null;
        private string rootNodeValue;
        private string rootNodeText;
        private List<xSingleTableTreeLayer> layers = new List<xSingleTableTreeLayer>();

        public xSingleTableTree()
            : base() { }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The dataEntity and tree attributes are required; a missing one makes Init throw.
            dataEntity = (xDataEntity)Page.CreateObject(node.Attributes["dataEntity"].InnerText);
            tree = (xTree)Page.CreateObject(node.Attributes["tree"].InnerText);
            XmlNodeList nodeList = node.SelectNodes("layers");
            // When these attributes are absent, the root value defaults to "0" and the root text
            // to "root".
            rootNodeValue=  node.Attributes["rootNodeValue"]==null ? "0" : node.Attributes["rootNodeValue"].InnerText;
            rootNodeText = node.Attributes["rootNodeText"] == null ? "root" : node.Attributes["rootNodeText"].InnerText;
            int len = nodeList.Count;
            // Only the layer nodes are read; any other node between them is skipped.
            xSingleTableTreeLayer layer=null;
            for (int i = 0; i < len;i++ )
            {
                XmlNode lnode=nodeList[i];
                layer=new xSingleTableTreeLayer();
                // Each layer node must carry both displayField and valueField.
                layer.DisplayField=lnode.Attributes["displayField"].InnerText;
                layer.ValueField=lnode.Attributes["valueField"].InnerText;
                layers.Add(layer);
            }
   
        }


        #region 属性


        /// <summary>
        /// Edited in the property grid through xSingleTableTreeLayerEditor. The setter replaces the
        /// whole list with the one passed in.
        /// </summary>
        [Editor(typeof(xSingleTableTreeLayerEditor), typeof(UITypeEditor))]
        [DisplayName("关联对象")]
        public List<xSingleTableTreeLayer> Layers
        {
            get { return layers;  }
            set { layers = value ; }
        
        }


        [Browsable(false)]
        public xDataEntity DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }



        [Browsable(false)]
        public xTree Tree
        {
            get { return tree; }
            set { tree = value; }
        }
        [Browsable(false)]
        public override string DependObjects
        {
            // Gives "treeName,entityName"; both objects must be set, or this getter throws.
            get { return tree.Name + "," + dataEntity.Name; }
        }

        [DisplayName("控件类型")]
        [ReadOnly(true)]
        public string Type
        {
            get { return type; }
        }


        public string RootNodeValue
        {
            get { return rootNodeValue; }
            set { rootNodeValue = value; }
        }
        public string RootNodeText
        {
            get { return rootNodeText; }
            set { rootNodeText = value; }
        }
        #endregion

        #region IObject 成员
        
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='SingleTableTree' ";
                xml += base.GetXml();

                xml += "dataEntity='" + dataEntity.Name + "' ";

                // The root text and the layer field names are escaped for single-quoted
                // attributes.
                xml += " rootNodeText='" + SecurityElement.Escape(rootNodeText) + "' ";
                xml += " rootNodeValue='" + rootNodeValue + "' ";
        
                xml += "tree='" + tree.Name + "'>";
                int len = layers.Count;
                for (int i = 0; i < len; i++)
                {
                    // Layers are written as "layers" child elements, the same name Init selects,
                    // in list order.
                    xml+="<layers displayField='" + SecurityElement.Escape(layers[i].DisplayField) +"' valueField='"+SecurityElement.Escape(layers[i].ValueField)+"' />";
                }
                xml += "</obj>";
                return xml;
            }
        }

        #endregion
    }
}
