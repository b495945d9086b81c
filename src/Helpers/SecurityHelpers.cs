using System;
using System.Web.SessionState;
using LorsaFen.App.Models;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace LorsaFen.App.Helpers
{
    public static class SecurityHelpers
    {
        /// <summary>
        /// Logs in the user using the provided web session and database session.
        /// </summary>
        /// <param name="webSession">The web session that will be used for storing
        /// a user.</param>
        /// <param name="dbSession">The database session that will be used for looking
        /// up a user.</param>
        /// <param name="login">The login value for the user.</param>
        /// <param name="password">The password value for the user.</param>
        /// <returns>true if a user exists, false if not.</returns>
        public static bool LoginUser(HttpSessionState webSession, ISession dbSession, string login, string password)
        {
            // Only users already present in the local database can log in; the central service
            // then checks the password.
            var userExists = false;
            var user = dbSession.CreateCriteria<User>().Add(Restrictions.Eq("Login", login)).UniqueResult<User>();
            if (user != null)
            {
                userExists = AuthenticateUser(login, password);

                if (userExists)
                {
                    // The whole user object is kept in session; other helpers read it back under
                    // the same key.
                    webSession["CurrentUser"] = user;
                }
            }
            return userExists;
        }

        /// <summary>
        /// Logs the user out of the provided web session.
        /// </summary>
        /// <param name="webSession">The web session that will be used to remove
        /// user information.</param>
        public static void LogoutUser(this HttpSessionState webSession)
        {
            webSession.Remove("CurrentUser");
        }

        /// <summary>
        /// Retreives the currently logged in user.
        /// </summary>
        /// <param name="webSession">The web session that will be used to retreive
        /// user information.</param>
        /// <returns>The logged in user.</returns>
        public static User GetLoggedInUser(this HttpSessionState webSession)
        {
            return webSession["CurrentUser"] as User;
        }

        public static bool IsLoggedInUser(this HttpSessionState webSession)
        {
            if (webSession["CurrentUser"] != null)
                return true;

            return false;
        }

        /// <summary>
        /// Sends the credentials as a username token over the transport, with the login prefixed by
        /// the domain name.
        /// </summary>
        private static bool AuthenticateUser(string login, string password)
        {
            var service = new AuthenticationService();

            var tokenProvider = new UsernameTokenProvider(String.Concat("corpnet\\", login), password);

            var assertion = new UsernameOverTransportAssertion();
            assertion.UsernameTokenProvider = tokenProvider;
            assertion.ServiceActor = "http://corpnet.example/security/webservicesecurity";

            service.SetPolicy(new Policy(assertion));

            // Any service or network failure counts as failed authentication, so login simply
            // returns false.
            try
            {
                return service.Authenticate("YOUR_APPLICATION_ID");
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
