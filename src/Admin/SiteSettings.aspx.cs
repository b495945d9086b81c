/*
 * Edits eight URL settings from one admin form. On the first request each textbox is filled from
 * its setting's Text. On save each setting is fetched again by the same key, overwritten from its
 * textbox, and all eight are saved in one transaction before the browser is redirected to the
 * admin default page. The keys in OnLoad and btnSave_OnClick must match pairwise, or a field loads
 * from one setting and saves into another.
 */
using System;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate.Criterion;

namespace LorsaFen.App.Admin
{
    [Authorize]
    public partial class SiteSettings : CmsPage
    {
        protected override void OnLoad(EventArgs e)
        {
            // The fields are filled only on the first request because Load runs before the click
            // handler, so filling them again on a postback would overwrite the posted edits before
            // btnSave_OnClick reads them.
            if (!Page.IsPostBack)
            {
                var researcher = SiteSettings["FIND_RESEARCHER_URL"];
                tbResearcher.Text = researcher.Text;

                var doctor = SiteSettings["FIND_DOCTOR_URL"];
                tbDoctor.Text = doctor.Text;

                var contact = SiteSettings["CONTACT_US_URL"];
                tbContact.Text = contact.Text;

                var infoMeetUrl = SiteSettings["INFOGRAPHIC_MEETINGS_URL"];
                tbInfographicMeetingsUrl.Text = infoMeetUrl.Text;

                var infoNewsUrl = SiteSettings["INFOGRAPHIC_NEWS_URL"];
                tbInfographicNewsUrl.Text = infoNewsUrl.Text;

                var infoAwardsUrl = SiteSettings["INFOGRAPHIC_AWARDS_URL"];
                tbInfographicAwardsUrl.Text = infoAwardsUrl.Text;

                var infoInitUrl = SiteSettings["INFOGRAPHIC_INITIATIVES_URL"];
                tbInfographicInitiativesUrl.Text = infoInitUrl.Text;

                // The NodeImage control reads this same key as the target of its support link.
                var supportWelvirioUrl = SiteSettings["SUPPORT_WELVIRIO_URL"];
                tbSupportWelvirio.Text = supportWelvirioUrl.Text;
            }

        }

        protected void btnSave_OnClick(object sender, EventArgs e)
        {
            var researcher = SiteSettings["FIND_RESEARCHER_URL"];
            researcher.Text = tbResearcher.Text;

            var doctor = SiteSettings["FIND_DOCTOR_URL"];
            doctor.Text = tbDoctor.Text;

            var contact = SiteSettings["CONTACT_US_URL"];
            contact.Text = tbContact.Text;

            var infoMeet = SiteSettings["INFOGRAPHIC_MEETINGS_URL"];
            infoMeet.Text = tbInfographicMeetingsUrl.Text;

            var infoNews = SiteSettings["INFOGRAPHIC_NEWS_URL"];
            infoNews.Text = tbInfographicNewsUrl.Text;

            var infoAwards = SiteSettings["INFOGRAPHIC_AWARDS_URL"];
            infoAwards.Text = tbInfographicAwardsUrl.Text;

            var infoInit = SiteSettings["INFOGRAPHIC_INITIATIVES_URL"];
            infoInit.Text = tbInfographicInitiativesUrl.Text;

            var supportWelvirio = SiteSettings["SUPPORT_WELVIRIO_URL"];
            supportWelvirio.Text = tbSupportWelvirio.Text;

            // If any Save throws, Commit is never reached, and disposing the transaction leaves
            // the other settings unwritten too.
            using (var tx = DbSession.BeginTransaction())
            {
                DbSession.Save(researcher);
                DbSession.Save(doctor);
                DbSession.Save(contact);
                DbSession.Save(infoMeet);
                DbSession.Save(infoNews);
                DbSession.Save(infoAwards);
                DbSession.Save(infoInit);
                DbSession.Save(supportWelvirio);

                tx.Commit();
            }
            
            Response.Redirect(GetWebRoot() + "/Default.aspx");
        }
    }
}
