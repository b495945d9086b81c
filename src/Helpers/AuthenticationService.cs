using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using System.Xml.Serialization;

namespace LorsaFen.App.Helpers
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "AuthenticationServiceSoap", Namespace = "http://corpnet.example/services/employee/Authentication/")]
    public class AuthenticationService : WebServicesClientProtocol
    {
        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;

        /// <remarks/>
        public AuthenticationService()
        {
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["AuthenticationServiceUrl"];
            if ((urlSetting != null))
            {
                this.Url = urlSetting;
            }
            else
            {
                this.Url = "https://webapi.corpnet.example/Infra_AuthenticationService";
            }
        }

        /// <remarks/>
        public event AuthenticateCompletedEventHandler AuthenticateCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://corpnet.example/services/employee/Authentication/Authenticate", RequestNamespace = "http://corpnet.example/services/employee/Authentication/", ResponseNamespace = "http://corpnet.example/services/employee/Authentication/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Authenticate(string ConsumerApplicationID)
        {
            object[] results = this.Invoke("Authenticate", new object[] {
            ConsumerApplicationID});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginAuthenticate(string ConsumerApplicationID, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("Authenticate", new object[] {
            ConsumerApplicationID}, callback, asyncState);
        }

        /// <remarks/>
        public bool EndAuthenticate(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void AuthenticateAsync(string ConsumerApplicationID)
        {
            this.AuthenticateAsync(ConsumerApplicationID, null);
        }

        /// <remarks/>
        public void AuthenticateAsync(string ConsumerApplicationID, object userState)
        {
            if ((this.AuthenticateOperationCompleted == null))
            {
                this.AuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            this.InvokeAsync("Authenticate", new object[] {
            ConsumerApplicationID}, this.AuthenticateOperationCompleted, userState);
        }

        private void OnAuthenticateOperationCompleted(object arg)
        {
            if ((this.AuthenticateCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        /// <remarks/>
        internal AuthenticateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
            base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
