/*
 * Serves the content page in three modes chosen by the page_mode query value. View renders a
 * node's layout control with its visible texts, Edit fills that control with the node's settings,
 * and Add loads the default layout for a new child of parent_id. OnInit resolves the node and
 * applies the login and publish checks, and OnLoad builds the layout control into the view or edit
 * placeholder. The control's save, publish and layout-change events call back into this page.
 * Because the edit control is created dynamically, its id, layout id and mode go into view state,
 * so LoadViewState can rebuild it on postback. Every save writes a new PageVersion, and publishing
 * points the node at the newest one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate.Criterion;
using Newtonsoft.Json;

namespace LorsaFen.App
{
	/// <summary>
	/// This is the Content Page.
	/// It can be set to these modes:
	/// - view - simple display of the page (access via "node_id" param, e.g.: Default.aspx?node_id=100)
	/// - add - create a new page (access via a post back from the Add New Page Page) This has the param "parent_id". This tells the system under which node to save this new page.
	/// - edit - edit a page (accessed the same as View mode)
	/// </summary>
	public partial class Default : CmsPage
	{
		/// <summary>
		/// Starts as View; LoadParams changes it only for a case-insensitive page_mode of ADD or
		/// EDIT, so any other value stays View.
		/// </summary>
		private ContentPageMode _pageMode = ContentPageMode.View;

		/// <summary>
		/// LoadParams assigns this in every case: from node_id, from the routed path, or from the
		/// DEFAULT_PAGE_NODE_ID setting.
		/// </summary>
		private int? _nodeId;
		/// <summary>
		/// Parent for Add mode; it stays null without parent_id, and the Add branch of OnLoad then
		/// builds nothing.
		/// </summary>
		private int? _parentId;

		/// <summary>
		/// Set in OnInit by casting the loaded node, so it is null for a non-page node; in Add mode
		/// Save replaces it with the new page before the redirect reads its NodeId.
		/// </summary>
		private PageNode _currentPage;

		/// <summary>
		/// Access checks run here, before any layout control is built; Response.Redirect ends the
		/// request, so a failed check stops the rest of the lifecycle.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			LoadParams();

			var node = DbSession.Get<Node>(_nodeId);
			// Protected pages and user is not logged in.
			if ((node.Protected || node.HasProtectedParent) && !SecurityHelpers.IsLoggedInUser(Session))
			{
				// The node's own view URL and a message are passed to the login page as query
				// values.
				var redirectUrl = GetViewNodeUrl(node);
				var message = "The page you are trying to view is protected. Please login to view this page.";
				var url = string.Format("/Login.aspx?redirectUrl={0}&message={1}", redirectUrl, message);
				Response.Redirect(GetWebRoot() + url);
			}
			// Not published or protected pages and user is not a system administrator.
			if ((!node.Live || node.Protected || !node.ParentsArePublished) && (!SecurityHelpers.IsLoggedInUser(Session) || !SecurityHelpers.GetLoggedInUser(Session).IsSystemAdministrator))
				Response.Redirect("~/AccessError.aspx");

			_currentPage = node as PageNode;
		}

		/// <summary>
		/// In View the layout control is built on every request, while Edit and Add build it only
		/// on the first request. On postbacks it comes from LoadViewState or the layout-change
		/// handler instead, because an Edit postback matches neither later branch.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (_pageMode == ContentPageMode.View)
			{
				pnlView.Visible = true;
				pnlEdit.Visible = false;
				var pageLayout = _currentPage.PageLayout;
				// The layout's FileName picks a user control under ~/PageLayouts that must
				// implement IPageLayout. The fixed ID gives its child controls the same ids on
				// each request.
				var ctl = Page.LoadControl("~/PageLayouts/" + pageLayout.FileName) as IPageLayout;
				((Control)ctl).ID = "pageLayoutControl";
				ctl.PageMode = _pageMode;

				ctl.Title = _currentPage.Title;
				ctl.Subtitle = _currentPage.Subtitle;
				// A page saved live but never published has no version for visitors, so no texts.
				var version = VisibleVersion();
				if (version != null) ctl.LoadTextFragments(version.TextFragments.ToList());

				phPageLayoutControlView.Controls.Add(ctl as Control);
			}
			else if (_pageMode == ContentPageMode.Edit && !Page.IsPostBack)
			{
				if (!_nodeId.HasValue) return;
				// The check is a type test, so a null or non-User result is sent to the access
				// error page.
				if (!(SecurityHelpers.GetLoggedInUser(Session) is User)) Response.Redirect(GetWebRoot() + "/AccessError.aspx");
				ShowEditPanels();

				var availablePageLayouts = DbSession.CreateCriteria<PageLayout>()
					.AddOrder(Order.Asc("Position"))
					.AddOrder(Order.Asc("Name"))
					.List<PageLayout>();

				var pageLayout = _currentPage.PageLayout;
				var ctl = Page.LoadControl("~/PageLayouts/" + pageLayout.FileName) as IPageLayout;
				((Control)ctl).ID = "pageLayoutControl";
				ctl.PageMode = _pageMode;

				ctl.AvailablePageLayouts = availablePageLayouts;
				ctl.SelectedPageLayout = pageLayout;

				ctl.OnPageLayoutChanged += ddlPageLayout_SelectedIndexChanged;
				ctl.OnSave += btnSave_Click;
				ctl.OnPublish += btnPublish_Click;

				ctl.Title = _currentPage.Title;
				ctl.Subtitle = _currentPage.Subtitle;
				ctl.FriendlyUrl = _currentPage.FriendlyUrl;
				ctl.ShowInNav = _currentPage.ShowInNav;
				ctl.Live = _currentPage.Live;
				ctl.ImageUrl = _currentPage.ImageUrl;
				ctl.Caption = _currentPage.ImageCaption;

				// In a logged-in session VisibleVersion returns the last saved version, so the
				// editor starts from the latest draft rather than the published one.
				ctl.LoadTextFragments(VisibleVersion().TextFragments.ToList());

				phPageLayoutControlEdit.Controls.Clear();
				phPageLayoutControlEdit.Controls.Add(ctl as Control);
			}
			else if (!Page.IsPostBack)
			{
				if (!_parentId.HasValue) return;
				if (!(SecurityHelpers.GetLoggedInUser(Session) is User)) Response.Redirect(GetWebRoot() + "/AccessError.aspx");
				ShowEditPanels();

				var availablePageLayouts = DbSession.CreateCriteria<PageLayout>()
					.AddOrder(Order.Asc("Position"))
					.AddOrder(Order.Asc("Name"))
					.List<PageLayout>();

				var defaultPageLayoutId = SiteSettings["DEFAULT_PAGE_LAYOUT_ID"].Integer;

				// FirstOrDefault gives null when no listed layout has the configured id.
				var pageLayout = availablePageLayouts.FirstOrDefault(x => x.PageLayoutId == defaultPageLayoutId);

				var ctl = Page.LoadControl("~/PageLayouts/" + pageLayout.FileName) as IPageLayout;
				((Control)ctl).ID = "pageLayoutControl";
				ctl.PageMode = _pageMode;

				ctl.AvailablePageLayouts = availablePageLayouts;
				ctl.SelectedPageLayout = pageLayout;

				ctl.OnPageLayoutChanged += ddlPageLayout_SelectedIndexChanged;
				ctl.OnSave += btnSave_Click;
				ctl.OnPublish += btnPublish_Click;

				phPageLayoutControlEdit.Controls.Clear();
				phPageLayoutControlEdit.Controls.Add(ctl as Control);
			}
		}

		/// <summary>
		/// Reverses SaveViewState: slot 0 holds the page's string triple (control id, layout id,
		/// mode), and slot 1 holds the base view state. When id and layout are present, the layout
		/// control is recreated with its events rewired before the base state is loaded, so it
		/// exists when the rest of the view state is applied. State of any other shape goes to the
		/// base unchanged.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			if (savedState is object[] && ((object[])savedState).Length == 2 && ((object[])savedState)[0] is string[])
			{
				var myState = (object[])savedState;

				var myControlState = (string[])(myState[0]);

				if (myControlState.Length == 3)
				{
					var id = myControlState[0];
					var layout = myControlState[1];
					// Reads back the text written by _pageMode.ToString(); _pageMode itself still
					// comes from LoadParams.
					var mode = (ContentPageMode)Enum.Parse(typeof(ContentPageMode), myControlState[2]);

					// In View mode SaveViewState leaves id and layout null, so nothing is rebuilt
					// here.
					if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(layout))
					{
						// Unlike in OnLoad, this list is not ordered by Position and Name.
						var availablePageLayouts = DbSession.CreateCriteria<PageLayout>().List<PageLayout>();
						var pageLayout = DbSession.Get<PageLayout>(layout.ToInt());
						var ctl = Page.LoadControl("~/PageLayouts/" + pageLayout.FileName) as IPageLayout;
						((Control)ctl).ID = id;
						ctl.PageMode = mode;
						ctl.AvailablePageLayouts = availablePageLayouts;
						ctl.SelectedPageLayout = pageLayout;

						ctl.OnPageLayoutChanged += ddlPageLayout_SelectedIndexChanged;
						ctl.OnSave += btnSave_Click;
						ctl.OnPublish += btnPublish_Click;

						phPageLayoutControlEdit.Controls.Clear();
						phPageLayoutControlEdit.Controls.Add(ctl as Control);
					}
				}

				// The base state is restored even when the triple has the wrong length.
				base.LoadViewState(myState[1]);
			}
			else
			{
				base.LoadViewState(savedState);
			}
		}

		/// <summary>
		/// Writes the triple that LoadViewState expects, reading the first control in the edit
		/// placeholder in Add and Edit. Example: Edit with layout 4 saves ["pageLayoutControl",
		/// "4", "Edit"].
		/// </summary>
		protected override object SaveViewState()
		{
			var allStates = new Object[2];
			var myState = new string[3];

			if (_pageMode == ContentPageMode.Add || _pageMode == ContentPageMode.Edit)
			{
				myState[0] = phPageLayoutControlEdit.Controls[0].ID;
				myState[1] = ((IPageLayout)phPageLayoutControlEdit.Controls[0]).SelectedPageLayout.PageLayoutId.ToString();
			}
			myState[2] = _pageMode.ToString();

			allStates[0] = myState;
			allStates[1] = base.SaveViewState();

			return allStates;
		}

		#region Load Events

		/// <summary>
		/// node_id wins; without it the routed fragment is resolved, and the default node setting
		/// is used when neither gives a node.
		/// </summary>
		private void LoadParams()
		{
			if (!string.IsNullOrEmpty(Request.QueryString["page_mode"]))
			{
				if (Request.QueryString["page_mode"].ToUpper() == "ADD") _pageMode = ContentPageMode.Add;
				else if (Request.QueryString["page_mode"].ToUpper() == "EDIT") _pageMode = ContentPageMode.Edit;
			}
			if (!string.IsNullOrEmpty(Request.QueryString["node_id"]))
			{
				_nodeId = Request.QueryString["node_id"].ToInt();
			}
			else if (HttpContext.Current.Items["fragment"] != null)
			{
				// The path is split on '/' and reversed, so "about/team" becomes ["team",
				// "about"], last segment first.
				var fragment = HttpContext.Current.Items["fragment"].ToString().Split('/').Reverse().ToList();
				var node = NodeFromFragment(fragment);

				if (node != null)
				{
					_nodeId = node.NodeId;
				}
				else
				{
					// A path that matches no node falls back to the default page.
					_nodeId = SiteSettings["DEFAULT_PAGE_NODE_ID"].Integer;
				}
			}
			else
			{
				_nodeId = SiteSettings["DEFAULT_PAGE_NODE_ID"].Integer;
			}

			if (!string.IsNullOrEmpty(Request.QueryString["parent_id"]))
			{
				_parentId = Request.QueryString["parent_id"].ToInt();
			}
		}

		#endregion

		#region Trigger Events

		/// <summary>
		/// Replaces the layout control with one for the layout chosen in the dropdown that raised
		/// the event, so sender must be a DropDownList.
		/// </summary>
		protected void ddlPageLayout_SelectedIndexChanged(object sender, EventArgs e)
		{
			// postEventSourceID is the __EVENTTARGET form field. When the postback came from the
			// save or publish button, the existing control is kept, so the values typed into it
			// are still there for the save handler.
			if (Page.Request.Form[postEventSourceID].EndsWith("btnSavePage") || Page.Request.Form[postEventSourceID].EndsWith("btnPublish")) return;

			var availablePageLayouts = DbSession.CreateCriteria<PageLayout>().List<PageLayout>();
			var pageLayout = DbSession.Get<PageLayout>(((DropDownList)sender).SelectedValue.ToInt());
			var ctl = Page.LoadControl("~/PageLayouts/" + pageLayout.FileName) as IPageLayout;
			((Control)ctl).ID = "pageLayoutControl";
			ctl.PageMode = _pageMode;

			ctl.AvailablePageLayouts = availablePageLayouts;
			ctl.SelectedPageLayout = pageLayout;

			ctl.OnPageLayoutChanged += ddlPageLayout_SelectedIndexChanged;
			ctl.OnSave += btnSave_Click;
			ctl.OnPublish += btnPublish_Click;

			// Only Edit reloads the node's settings and visible texts into the new control; Add
			// sets none of them.
			if (_pageMode == ContentPageMode.Edit)
			{
				var currNode = DbSession.Get<PageNode>(_nodeId);
				ctl.Title = currNode.Title;
				ctl.Subtitle = currNode.Subtitle;
				ctl.FriendlyUrl = currNode.FriendlyUrl;
				ctl.ShowInNav = currNode.ShowInNav;
				ctl.Live = currNode.Live;
				ctl.ImageUrl = currNode.ImageUrl;
				ctl.Caption = currNode.ImageCaption;

				ctl.LoadTextFragments(VisibleVersion().TextFragments.ToList());
			}

			phPageLayoutControlEdit.Controls.Clear();
			phPageLayoutControlEdit.Controls.Add(ctl as Control);
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			Save();

			Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Default.aspx?node_id=" + _currentPage.NodeId);
		}

		/// <summary>
		/// Save runs before Publish, so the version just written is the last in Versions and
		/// becomes the current one.
		/// </summary>
		protected void btnPublish_Click(object sender, EventArgs e)
		{
			Save();
			Publish();

			Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Default.aspx?node_id=" + _currentPage.NodeId);
		}

		#endregion

		#region Events

		private void ShowEditPanels()
		{
			pnlView.Visible = false;
			pnlEdit.Visible = true;
		}

		/// <summary>
		/// Add and Edit share one pattern inside a single transaction: copy the form fields to the
		/// node, save it, create a PageVersion linked both ways, and save the texts against it. Add
		/// also creates the node under _parentId, sets Active, and places it after the last
		/// sibling. In View mode nothing is saved.
		/// </summary>
		private void Save()
		{
			if (_pageMode == ContentPageMode.Add)
			{
				_currentPage = new PageNode();
				var parent = DbSession.Get<PageNode>(_parentId);
				var version = new PageVersion();

				using (var tx = DbSession.BeginTransaction())
				{
					var ctl = (phPageLayoutControlEdit.Controls[0] as IPageLayout);
					var pageLayout = ctl.SelectedPageLayout;

					_currentPage.Parent = parent;
					_currentPage.PageLayout = pageLayout;
					_currentPage.Title = ctl.Title;
					_currentPage.Subtitle = ctl.Subtitle;
					_currentPage.FriendlyUrl = ctl.FriendlyUrl;
					_currentPage.ShowInNav = ctl.ShowInNav;
					_currentPage.Live = ctl.Live;
					_currentPage.ImageUrl = ctl.ImageUrl;
					_currentPage.ImageCaption = ctl.Caption;

					_currentPage.Active = true;
					// Siblings at 1 and 3 give position 4, and no siblings give 1.
					_currentPage.Position = parent.Children.MaxOrDefault(x => x.Position, 0) + 1;
					DbSession.Save(_currentPage);

					version.Node = _currentPage;
					// Adding the version to Versions keeps the list current in memory, so Publish
					// can take Versions.Last() in the same request.
					_currentPage.Versions.Add(version);
					DbSession.Save(version);

					// The control builds fragments for the text regions of the selected layout.
					// Each fragment is tied to the new version, so older versions keep their own
					// texts.
					var texts = ctl.SaveTextFragments(pageLayout.TextRegions.ToList());
					foreach (var text in texts)
					{
						text.PageVersion = version;
						DbSession.Save(text);
					}

					tx.Commit();
				}
				// Called only after the commit, with the committed version.
				OnVersionSaved(version);
			}
			else if (_pageMode == ContentPageMode.Edit)
			{
				var version = new PageVersion();

				using (var tx = DbSession.BeginTransaction())
				{
					var ctl = (phPageLayoutControlEdit.Controls[0] as IPageLayout);
					var pageLayout = ctl.SelectedPageLayout;

					_currentPage.PageLayout = pageLayout;
					_currentPage.Title = ctl.Title;
					_currentPage.Subtitle = ctl.Subtitle;
					_currentPage.FriendlyUrl = ctl.FriendlyUrl;
					_currentPage.ShowInNav = ctl.ShowInNav;
					_currentPage.Live = ctl.Live;
					_currentPage.ImageUrl = ctl.ImageUrl;
					_currentPage.ImageCaption = ctl.Caption;
					DbSession.Save(_currentPage);

					version.Node = _currentPage;
					_currentPage.Versions.Add(version);
					DbSession.Save(version);

					var texts = ctl.SaveTextFragments(pageLayout.TextRegions.ToList());
					foreach (var text in texts)
					{
						text.PageVersion = version;
						DbSession.Save(text);
					}

					tx.Commit();
				}
				OnVersionSaved(version);
			}
		}

		/// <summary>
		/// There is no explicit Save here; the new CurrentPageVersion and Live value reach the
		/// database when the NHibernate session flushes the tracked _currentPage on commit.
		/// </summary>
		private void Publish()
		{
			using (var tx = DbSession.BeginTransaction())
			{
				_currentPage.CurrentPageVersion = _currentPage.Versions.Last();
				_currentPage.Live = true;
				tx.Commit();
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// A logged-in session gets the last saved version, while anyone else gets
		/// CurrentPageVersion, which can be null as the View branch allows.
		/// </summary>
		private PageVersion VisibleVersion()
		{
			return SecurityHelpers.IsLoggedInUser(Session) ? _currentPage.Versions.Last() : _currentPage.CurrentPageVersion;
		}

		#endregion
	}
}
