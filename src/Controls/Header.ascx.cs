/*
 * Fills the header on each load from fixed text and site settings: its links, an optional image
 * and the search box. A search sends the box's text, URL-encoded, to the results page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Controls
{
  public partial class Header : CmsControl
  {
    protected override void OnLoad(EventArgs e)
    {
      prirariaLink.NavigateUrl = "http://www.hospital.example/";
      homeLink.NavigateUrl = GetWebRoot() + "/Default.aspx";

      // The custom image shows only when the HEADER_IMAGE_URL setting exists and has text, and
      // that text is appended to the web root.
      var setting = SiteSettings["HEADER_IMAGE_URL"];
      if (setting != null && !string.IsNullOrEmpty(setting.Text))
      {
        customImage.ImageUrl = GetWebRoot() + setting.Text;
        customImage.Visible = true;
      }

      // An empty box gets the placeholder text. The "initial" CSS class marks the box for as long
      // as its text equals that placeholder, and any other text clears the class.
      tbSearch.Text = string.IsNullOrEmpty(tbSearch.Text) ? "SEARCH WELVIRIO" : tbSearch.Text;
      tbSearch.CssClass = tbSearch.Text == "SEARCH WELVIRIO" ? "initial" : string.Empty;

      setting = SiteSettings["FIND_RESEARCHER_URL"];
      researcherLink.Text = "FIND A RESEARCHER";
      researcherLink.NavigateUrl = setting.Text;

      setting = SiteSettings["FIND_DOCTOR_URL"];
      doctorLink.Text = "FIND A DOCTOR";
      doctorLink.NavigateUrl = setting.Text;

      setting = SiteSettings["CONTACT_US_URL"];
      contactLink.Text = "CONTACT US";
      contactLink.NavigateUrl = setting.Text;
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
      Response.Redirect(GetWebRoot() + "/SearchResults.aspx?query=" + HttpUtility.UrlEncode(tbSearch.Text));
    }
  }
}
