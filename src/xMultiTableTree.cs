/*
 * Describes a tree built from several data entities, one per layer, read from layers child
 * elements and written back in list order. Init looks up the tree and each layer's data entity by
 * name through the page, so all of them are in the page cache afterwards. DependObjects lists the
 * tree followed by every layer's entity, so the page writes them first. Xml is the only serializer
 * here that writes child elements inside its obj element.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;
using System.Design;
using System.Windows.Forms;
using System.Xml;
using System.Security;
namespace altaTec.XmlConfiguration
{
    public class xMultiTableTree : xObject, IObject
    {
        string rootNodeValue;
        string rootNodeText;
        string type = "MultiTableTree";
        xTree tree = null;
        
        public xMultiTableTree()
        {
        }
        public override void Init(XmlNode node)
        {
            base.Init(node);
            // The tree attribute is required; if it is missing, InnerText throws on null.
            tree = (xTree)Page.CreateObject(node.Attributes["tree"].InnerText);

            // Selects only direct children named layers.
            XmlNodeList nodes = node.SelectNodes("layers");
            // Missing attributes fall back to "0" for the value and "root" for the text. An
            // attribute that is present but empty keeps "".
            rootNodeValue = node.Attributes["rootNodeValue"]==null?"0":node.Attributes["rootNodeValue"].InnerText;
            rootNodeText = node.Attributes["rootNodeText"]==null?"root":node.Attributes["rootNodeText"].InnerText;
            int len = nodes.Count;
            // Layers are read in the order of the layers elements; other nodes are skipped.
            xMultiTableTreeLayer layer = null;
            for (int i = 0; i < len; i++)
            {
                XmlNode curNode = nodes[i];
                // A new layer is made for each element, and each element must carry all four
                // attributes.
                layer = new xMultiTableTreeLayer();
                layer.DisplayField = curNode.Attributes["displayField"].InnerText;
                layer.PrimaryKeyField = curNode.Attributes["primaryKeyField"].InnerText;
                layer.ForeignKeyField = curNode.Attributes["foreignKeyField"].InnerText;
                layer.DataEntity = (xDataEntity)Page.CreateObject(curNode.Attributes["dataEntity"].InnerText);
                layers.Add(layer);
            }
            
        }
        /// <summary>
        /// Initialised here so that DependObjects and Xml work with zero layers before Init or the
        /// setter runs.
        /// </summary>
        List<xMultiTableTreeLayer> layers = new List<xMultiTableTreeLayer>();
        [Editor(typeof(xMultiTableTreeLayerEditor), typeof(UITypeEditor)),DisplayName("关联对象")]
        public List<xMultiTableTreeLayer> Layers
        {
            set {
                layers = value;
            }
            get
            {
                return layers;
            }
        }
        
        public xTree Tree
        {
            set { tree = value; }
            get { return tree; }
        }
        [Browsable(false)]
        public override string DependObjects
        {
            get
            {
                string str = tree.Name;
                int len = layers.Count;
                for (int i = 0; i < len; i++)
                {
                    // Example: tree "t1" with layers on entities "e1" and "e2" gives "t1,e1,e2".
                    str += "," + layers[i].DataEntity.Name;
                }
                return str;
            }
        }
        [DisplayName("控件类型")]
        [ReadOnly(true)]
        public string Type
        {
            get
            {
                return this.type;
            }
        }
        
        public string RootNodeValue
        {
            set { this.rootNodeValue = value; }
            get { return this.rootNodeValue; }
        }
        public string RootNodeText
        {
            set { this.rootNodeText = value; }
            get { return this.rootNodeText; }
        }
        [Browsable(false)]
        public string Xml
        {
            get
            {
                string xml = "<obj ";
                xml += "type='MultiTableTree' ";
                xml += base.GetXml();
                xml += " rootNodeText='" + SecurityElement.Escape(this.rootNodeText) + "' ";
                xml += " rootNodeValue='" + this.rootNodeValue + "' ";
                // The start tag ends with ">" rather than "/>" because the layers elements follow
                // as children and "</obj>" closes it.
                xml += "tree='"+this.tree.Name+"'>";
                int len = layers.Count;
                for (int i = 0; i < len; i++)
                {
                    // The attribute order differs from Init's reading order. That is harmless
                    // because Init looks attributes up by name.
                    xml += "<layers displayField='" + layers[i].DisplayField + "' foreignKeyField='" + layers[i].ForeignKeyField + "' primaryKeyField='" + layers[i].PrimaryKeyField + "' dataEntity='" + layers[i].DataEntity.Name + "' />";
                }
                xml += "</obj>";
                return xml;
            }
        }
    }
}
