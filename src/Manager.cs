/*
 * Reads and saves the page configurations stored for one business ID in table _A04, where C01
 * holds the business ID, C02 the file name and C03 the content. The Pages getter loads lazily: it
 * reads the stored Properties.xml, then for each page element under its root loads that page's
 * .xml row into an xPage. Pages whose .xml row is absent are skipped. Init drops the cached list
 * so the next read reloads it, and Save writes each page's PageXml back through ConfigurationFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using altaTec.Data;
using altaTec.DAL;
using altaTec.Design;

namespace altaTec.XmlConfiguration
{
    /// <summary>
    /// 配置生成类
    /// </summary>
    public class Manager
    {
        private eDbOperator dbOperator;
        /// <summary>
        /// 业务标识
        /// </summary>
        private string businessId;
        /// <summary>
        /// 配置文件操作类
        /// </summary>
        private ConfigurationFile configurationFile = null;
        //页列表
        private IList<xPage> pages = null;
        //构造函数
        public Manager(eDbOperator dbOperator, string businessId)
        {
            this.dbOperator = dbOperator;
            this.businessId = businessId;
            configurationFile = new altaTec.DAL.ConfigurationFile(dbOperator);
        }
        //初始化，用于重载配置
        public void Init()
        {
            // Any edits made to the cached pages and not yet saved are dropped when the list is
            // reloaded.
            pages = null;
        }
        /// <summary>
        /// 页列表
        /// </summary>
        public IList<xPage> Pages
        {
            get
            {
                if (pages == null)
                {
                    pages = new List<xPage>();
                    // When no Properties.xml row exists, the list stays empty but non-null, so no
                    // query runs again until Init is called.
                    DataTable propertiesDT = dbOperator.ExecuteTable("select C03 from _A04 where C01='" + EscapeSql(businessId) + "' and C02='Properties.xml'");
                    if (propertiesDT.Rows.Count != 0)
                    {
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        document.LoadXml(propertiesDT.Rows[0][0].ToString());

                        xPage page = null;
                        // The XPath "page" matches only direct children of the root element.
                        XmlNodeList pagesNode = document.DocumentElement.SelectNodes("page");
                        string pageName;
                        for (int i = 0; i < pagesNode.Count; i++)
                        {
                            // A page element without a name attribute makes this line throw
                            // NullReferenceException.
                            pageName = pagesNode[i].Attributes["name"].Value;
                            propertiesDT = dbOperator.ExecuteTable("select C03 from _A04 where C01='" + EscapeSql(businessId) + "' and C02='" + EscapeSql(pageName) + ".xml'");
                            if (propertiesDT.Rows.Count != 0)
                            {
                                page = new xPage(propertiesDT.Rows[0][0].ToString());
                                page.Name = pageName;
                                page.Load();
                                pages.Add(page);
                            }
                        }
                    }
                }
                return pages;
            }
        }
        /// <summary>
        /// 保存设置
        /// </summary>
        public void Save()
        {
            // Reading Pages loads the pages first when they have not been read yet.
            for (int i = 0; i < Pages.Count; i++)
            {
                // The loop condition reads Pages first, so the pages field is already filled when
                // it is indexed here.
                configurationFile.Save(businessId, pages[i].Name + ".xml", pages[i].PageXml);
            }
        }
        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles each apostrophe so the value fits inside a single-quoted SQL literal, for
            // example a'b becomes a''b; null gives "".
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
