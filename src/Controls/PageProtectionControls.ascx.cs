/*
 * Shows a logged-in user whether the current page is protected and offers a button to change it.
 * OnInit takes the node id from the node_id query value or, when absent, the DEFAULT_PAGE_NODE_ID
 * setting. OnLoad hides the control unless that id has a value and a user is logged in, then sets
 * messages and buttons from the page's own and inherited protection. Each button handler sets the
 * page's Protected flag in a transaction and redirects back so the page reloads with the new
 * state.
 */
using System;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Controls {
    public class PageProtectionControls : CmsControl {
        /// <summary>
        /// This is used only to decide visibility; the page acted on comes from
        /// CmsPage.CurrentNode.
        /// </summary>
        private int? _nodeId;
        protected PlaceHolder protectedMessage;
        protected Literal scopeProtected;            
        protected PlaceHolder publicMessage;
        protected Literal scopePublic;
        protected Button protectButton;
        protected Button makePublicButton;

        protected override void OnInit(EventArgs e) {
            _nodeId = Request.QueryString["node_id"] != null
                          ? Request.QueryString["node_id"].ToNullableInt()
                          : SiteSettings["DEFAULT_PAGE_NODE_ID"].Integer;
        }

        protected override void OnLoad(EventArgs e) {
            if(_nodeId.HasValue && Session.IsLoggedInUser()) {
                Visible = true;
                var page = CmsPage.CurrentNode as Models.PageNode;
                if(page.Protected || page.HasProtectedParent) {
                    protectedMessage.Visible = true;
                    publicMessage.Visible = false;
                    protectButton.Visible = false;
                    scopeProtected.Text = "page";
                    protectButton.Visible = false;
                    // Make public is offered only when the page carries the flag itself and no
                    // ancestor does, since clearing this page's flag cannot lift inherited
                    // protection.
                    if(page.Protected && !page.HasProtectedParent)
                        makePublicButton.Visible = true;
                    else
                        makePublicButton.Visible = false;
                } else {
                    protectedMessage.Visible = false;
                    publicMessage.Visible = true;                    
                    scopePublic.Text = "page";
                    protectButton.Visible = true;
                    makePublicButton.Visible = false;
                }
            } else {
                Visible = false;
            }
        }

        protected void ProtectButtonHandler(object sender, EventArgs e) {
            var page = CmsPage.CurrentNode as Models.PageNode;
            // No Save call is made, so the flag is written only if CurrentNode is tracked by
            // DbSession, whose pending changes NHibernate flushes on commit.
            using(var tx = DbSession.BeginTransaction()) {
                page.Protected = true;
                tx.Commit();
            }
            Response.Redirect(GetViewNodeUrl(CmsPage.CurrentNode));
        }

        protected void MakePublicButtonHandler(object sender, EventArgs e) {
            var page = CmsPage.CurrentNode as Models.PageNode;
            using(var tx = DbSession.BeginTransaction()) {
                page.Protected = false;
                tx.Commit();
            }
            Response.Redirect(GetViewNodeUrl(CmsPage.CurrentNode));
        }
    }
}
