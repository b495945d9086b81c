/*
 * Edits the header image, footer content and custom styles settings with the same flow as the
 * other settings pages: the fields are filled on the first request, then all three are saved in
 * one transaction and the browser is redirected.
 */
using System;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Admin
{
    [Authorize]
    public partial class TemplateAndStyles : CmsPage
    {
        protected override void OnLoad(EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var headerImage = SiteSettings["HEADER_IMAGE_URL"];
                // ToImageTag here and ParseImagePath on save must round-trip, otherwise each save
                // changes the stored value even when the field was left untouched.
                tbHeaderImage.Text = headerImage.Text.ToImageTag(Request);

                var footerContent = SiteSettings["FOOTER_CONTENT"];
                tbFooterContent.Text = footerContent.Text;

                var customStyles = SiteSettings["CUSTOM_STYLES"];
                tbCustomStyles.Text = customStyles.Text;
            }

        }

        protected void btnSave_OnClick(object sender, EventArgs e)
        {
            var headerImage = SiteSettings["HEADER_IMAGE_URL"];
            // Only this field is converted; the other two are stored exactly as typed.
            headerImage.Text = tbHeaderImage.Text.ParseImagePath(Request);

            var footerContent = SiteSettings["FOOTER_CONTENT"];
            footerContent.Text = tbFooterContent.Text;

            var customStyles = SiteSettings["CUSTOM_STYLES"];
            customStyles.Text = tbCustomStyles.Text;

            using (var tx = DbSession.BeginTransaction())
            {
                DbSession.Save(headerImage);
                DbSession.Save(footerContent);
                DbSession.Save(customStyles);

                tx.Commit();
            }
            
            Response.Redirect(GetWebRoot() + "/Default.aspx");
        }
    }
}
