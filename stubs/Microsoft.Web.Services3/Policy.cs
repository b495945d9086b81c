// Stand-in for WSE 3.0's Policy and UsernameOverTransportAssertion: they carry the username token
// that WebServicesClientProtocol sends with each call.
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Design
{
    public class Policy
    {
        public Policy(UsernameOverTransportAssertion assertion)
        {
            Assertion = assertion;
        }

        public UsernameOverTransportAssertion Assertion { get; private set; }
    }

    public class UsernameOverTransportAssertion
    {
        public UsernameTokenProvider UsernameTokenProvider { get; set; }
        public string ServiceActor { get; set; }
    }
}
