/*
 * Declares the modes a content page or control can be in, and the contract a page layout control
 * offers to the page that edits it.
 */
using System;
using LorsaFen.App.Models;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Linq;
using System.Web.SessionState;

namespace LorsaFen.App.Helpers
{
    /// <summary>
    /// Whether a content page is displayed, created or edited.
    /// </summary>
    public enum ContentPageMode
    {
        View,
        Add,
        Edit
    }

    public enum ControlMode
    {
        View,
        Edit
    }

    /// <summary>
    /// A layout shows the page's metadata through properties and loads and saves text fragments for
    /// the layout's text regions. It offers a choice among the available layouts and raises events
    /// when the layout changes or the page is saved or published.
    /// </summary>
    interface IPageLayout
    {
        ContentPageMode PageMode { get; set;  }
        string Title { get; set; }
        string Subtitle { get; set; }
        string FriendlyUrl { get; set; }
        bool ShowInNav { get; set; }
        bool Live { get; set; }
        string ImageUrl { get; set; }
        string Caption { get; set; }
        void LoadTextFragments(System.Collections.Generic.List<TextFragment> textFragments);
        System.Collections.Generic.List<TextFragment> SaveTextFragments(System.Collections.Generic.List<TextRegion> textRegions);

        System.Collections.Generic.IList<PageLayout> AvailablePageLayouts { get; set; }
        PageLayout SelectedPageLayout { get; set; }

        event EventHandler OnPageLayoutChanged;
        
        event EventHandler OnSave;
        event EventHandler OnPublish;
    }
}
