/*
 * Base class for user controls that gives them the per-request NHibernate session, typed access to
 * the hosting CmsPage, URL builders that pass the current Request to UrlHelpers, and site settings
 * loaded lazily once per control instance. SiteSettings reads through DbSession, so the session
 * has to be present in the request items before the first read.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using LorsaFen.App.Models;
using NHibernate;
using NHibernate.Criterion;
using System.Collections.Generic;

namespace LorsaFen.App.Helpers
{
    public class CmsControl : UserControl
    {
        /// <summary>
        /// Cache for SiteSettings; stays null until the first read and is then kept for this
        /// control instance.
        /// </summary>
        private SettingsCollection _siteSettings;

        protected ISession DbSession
        {
            get
            {
                // Looks the session up under the "NHibernateSession" key of the current request's
                // items; the as cast yields null when the key is absent or holds something that is
                // not an ISession.
                return HttpContext.Current.Items["NHibernateSession"] as ISession;
            }
        }

        protected CmsPage CmsPage
        {
            get
            {
                // Null when the control sits on a page that does not derive from CmsPage.
                return Page as CmsPage;
            }
        }

        public ControlMode ControlMode { get; set; }

        /// <summary>
        /// This method and each Get...Url method below pass the current Request, and the node where
        /// one is given, straight to the matching UrlHelpers method and return its result
        /// unchanged.
        /// </summary>
        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        public string GetViewNodeUrl(Node node)
        {
            return UrlHelpers.GetViewNodeUrl(Request, node);
        }

        public string GetAddPageBelowUrl(Node parent)
        {
            return UrlHelpers.GetAddPageBelowUrl(Request, parent);
        }

        public string GetAddLinkBelowUrl(Node parent)
        {
            return UrlHelpers.GetAddLinkBelowUrl(Request, parent);
        }

        public string GetAddSectionBelowUrl(Node parent)
        {
            return UrlHelpers.GetAddSectionBelowUrl(Request, parent);
        }

        public string GetEditPageUrl(Node page)
        {
            return UrlHelpers.GetEditPageUrl(Request, page);
        }

        public string GetEditLinkUrl(Node link)
        {
            return UrlHelpers.GetEditLinkUrl(Request, link);
        }

        public string GetEditSectionUrl(Node section)
        {
            return UrlHelpers.GetEditSectionUrl(Request, section);
        }

        public string GetMovePageUrl(Node page)
        {
            return UrlHelpers.GetMovePageUrl(Request, page);
        }

        public string GetMoveSectionUrl(Node section)
        {
            return UrlHelpers.GetMoveSectionUrl(Request, section);
        }

        public string GetDuplicatePageUrl(Node page)
        {
            return UrlHelpers.GetDuplicatePageUrl(Request, page);
        }

        public string GetDeletePageUrl(Node page)
        {
            return UrlHelpers.GetDeletePageUrl(Request, page);
        }

        public string GetDeleteLinkUrl(Node link)
        {
            return UrlHelpers.GetDeleteLinkUrl(Request, link);
        }

        public string GetDeleteSectionUrl(Node section)
        {
            return UrlHelpers.GetDeleteSectionUrl(Request, section);
        }

        protected SettingsCollection SiteSettings
        {
            get
            {
                // The first read loads every SiteSetting row into one collection; if the query
                // throws, the field stays null and the next read tries again.
                if (_siteSettings == null)
                    _siteSettings = new SettingsCollection(DbSession.CreateCriteria(typeof(SiteSetting)).List<SiteSetting>());

                return _siteSettings;
            }
        }
    }
}
