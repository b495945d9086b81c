namespace LorsaFen.App
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.Panel pnlMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Panel pnlErrors;
        protected global::System.Web.UI.WebControls.Label lblErrorMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary vsErrorMessage;
        protected global::System.Web.UI.WebControls.TextBox tbLogin;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvLogin;
        protected global::System.Web.UI.WebControls.TextBox tbPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;
        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
