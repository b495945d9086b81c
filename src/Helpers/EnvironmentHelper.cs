/*
 * Reads environment values: paths under the site's bin folder and app settings from configuration.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Web;

namespace LorsaFen.App.Helpers
{
    public static class EnvironmentHelper
    {
        public static string BinFolderPath()
        {
            // Depends on HttpContext.Current, so it only works while a request is being served.
            return HttpContext.Current.Server.MapPath("~/bin");
        }

        public static string MainAssemblyPath()
        {
            // The executing assembly is the one that contains this helper.
            return BinFolderPath() + @"\" + Assembly.GetExecutingAssembly().ManifestModule.Name;
        }

        public static RuntimeEnvironment CurrentRuntimeEnvironment()
        {
            string envName = ConfigurationManager.AppSettings["RuntimeEnvironment"];
            if (String.IsNullOrEmpty(envName))
            {
                // return dev by default
                return RuntimeEnvironment.Development;
            }

            // The name must match an enum member exactly; any other value makes Enum.Parse throw
            // ArgumentException.
            return (RuntimeEnvironment)Enum.Parse(typeof(RuntimeEnvironment), envName);
        }

        public static int AutoLoginUserId()
        {
            // A missing setting converts to 0, and non-numeric text throws FormatException.
            return Convert.ToInt32(ConfigurationManager.AppSettings["AutoLoginUserId"]);
        }

        public static string CkFinderLicenseName()
        {
            return ConfigurationManager.AppSettings["CkFinderLicenseName"];
        }

        public static string CkFinderLicenseKey()
        {
            return ConfigurationManager.AppSettings["CkFinderLicenseKey"];
        }
    }
}
