/*
 * Base class for HTTP handlers that supplies the per-request NHibernate session, the current
 * request, URL builders and site settings. Every member reads HttpContext.Current, so each works
 * only while a request is being served. The URL methods pass that request to the matching
 * UrlHelpers method.
 */
using System.Web;
using LorsaFen.App.Models;
using NHibernate;

namespace LorsaFen.App.Helpers {
    public class CmsHttpHandler {
        private SettingsCollection _siteSettings;

        protected ISession DbSession {
            // The session must already be stored in HttpContext.Items under "NHibernateSession";
            // when it is absent the cast yields null, and the first call made on it throws.
            get { return (ISession) HttpContext.Current.Items["NHibernateSession"]; }
        }

        protected HttpRequest Request {
            get { return HttpContext.Current.Request; }
        }

        protected string GetWebRoot() {
            return UrlHelpers.GetWebRoot(Request);
        }
            
        protected string GetViewNodeUrl(Node node) {
            return UrlHelpers.GetViewNodeUrl(Request, node);
        }

        protected string GetAddPageBelowUrl(Node parent) {
            return UrlHelpers.GetAddPageBelowUrl(Request, parent);
        }
            
        protected string GetAddSectionBelowUrl(Node parent) {
            return UrlHelpers.GetAddSectionBelowUrl(Request, parent);
        }
            
        protected string GetEditPageUrl(Node page) {
            return UrlHelpers.GetEditPageUrl(Request, page);
        }
            
        protected string GetEditSectionUrl(Node section) {
            return UrlHelpers.GetEditSectionUrl(Request, section);
        }

        protected string GetMovePageUrl(Node page) {
            return UrlHelpers.GetMovePageUrl(Request, page);
        }

        protected string GetMoveSectionUrl(Node section) {
            return UrlHelpers.GetMoveSectionUrl(Request, section);
        }

        protected string GetDuplicatePageUrl(Node page) {
            return UrlHelpers.GetDuplicatePageUrl(Request, page);
        }
            
        protected string GetDeletePageUrl(Node page) {
            return UrlHelpers.GetDeletePageUrl(Request, page);
        }

        protected string GetDeleteSectionUrl(Node section) {
            return UrlHelpers.GetDeleteSectionUrl(Request, section);
        }

        public SettingsCollection SiteSettings {
            get {                
                // All SiteSetting rows are queried once, on first access, and cached for the
                // lifetime of this handler instance.
                if (_siteSettings == null)
                    _siteSettings = new SettingsCollection(DbSession
                        .CreateCriteria<SiteSetting>().List<SiteSetting>());
                return _siteSettings;
            }
        }
    }
    
}
