/*
 * Declares IObject, the contract every configuration element here meets. It covers identity and
 * description, setup from one XML node through Init, writing back to markup through Xml, a link to
 * the owning page, and child objects.
 */
using System;
using System.Collections.Generic;

namespace altaTec.XmlConfiguration
{
    public interface IObject
    {
        string Name { get; set; }
        string ID { get; set; }
        string Description { get; set; }
        string Type { get; }
        void Init(System.Xml.XmlNode node);
        string Xml { get; }
        xPage Page { get; set; }
        string ParentName { get; set; }
        IList<IObject> ChildObjects { get; }
        bool AllowModify { get; set; }
        string DependObjects { get; }
        bool IsRender { get; set; }
        object Tag { get; set; }
        bool HasObjects { get; }
        void CreateObjects();
        string CreatorName { get; set; }
    }
}
