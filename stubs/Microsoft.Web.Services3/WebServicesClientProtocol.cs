// Stand-in for WSE 3.0's WebServicesClientProtocol (Microsoft.Web.Services3 is not served by any
// registry). Once a policy with a username-over-transport assertion is set, each call sends that
// token's login and password as HTTP Basic credentials.
using System;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private Policy policy;

        public void SetPolicy(Policy policy)
        {
            this.policy = policy;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);
            var token = policy == null ? null : policy.Assertion.UsernameTokenProvider;
            if (token != null)
            {
                var credentials = Encoding.UTF8.GetBytes(token.UserName + ":" + token.Password);
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(credentials);
            }
            return request;
        }
    }
}
