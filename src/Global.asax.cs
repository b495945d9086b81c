/*
 * Sets up routing and a per-request NHibernate session. Every URL except .axd resources is routed
 * to Default.aspx, with the whole path captured as fragment. BeginRequest opens a session and
 * stores it in HttpContext.Items, and EndRequest closes it, disposes it, ignores any errors, and
 * clears the entry.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using LorsaFen.App.Helpers;
using NHibernate;
using Newtonsoft.Json;

namespace LorsaFen.App
{
	public class Global : HttpApplication
	{
		private static readonly string SESSION_KEY = "NHibernateSession";

		public static void RegisterRoutes(RouteCollection routes)
		{
			// Routes are tried in order, so this ignore rule must come before the catch-all route.
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

			routes.Add("Pages", new Route("{*fragment}", new CustomRouteHandler("~/Default.aspx")));
		}

		protected void Application_Start(object sender, EventArgs e)
		{
			RegisterRoutes(RouteTable.Routes);
		}

		private void Application_End(object sender, EventArgs e)
		{
		}

		private void Application_Error(object sender, EventArgs e)
		{
		}

		private void Application_BeginRequest(object sender, EventArgs e)
		{
			HttpContext context = Context;
			ISession sess = LorsaFen.App.Helpers.SessionFactory.Instance.OpenSession();
			context.Items[SESSION_KEY] = sess;
		}

		protected void Application_EndRequest(object sender, EventArgs e)
		{
			HttpContext context = Context;
			var session = context.Items[SESSION_KEY] as ISession;
			if (session != null)
			{
				try
				{
					if (session.IsOpen)
						session.Close();

					session.Dispose();
				}
				catch { }
			}

			context.Items[SESSION_KEY] = null;
		}

		private void Session_Start(object sender, EventArgs e)
		{
		}

		private void Session_End(object sender, EventArgs e)
		{
		}
	}
}
