/*
 * Builds the single NHibernate session factory for the application and caches the mapping
 * configuration on disk. On first access, Instance builds the factory under a lock. The
 * configuration comes from a binary file in the bin folder if one exists. Otherwise it is built
 * with Fluent NHibernate for SQL Server or PostgreSQL, including the mappings in this assembly and
 * the AuditEventListener for inserts and updates, and is then written to that file. In both cases
 * the connection string from configuration and show_sql are applied before the factory is built.
 */
using System.Configuration;
using System.IO;
using LorsaFen.App.Models;
using LorsaFen.App.Models.Mappings;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Cfg;
using System.Runtime.Serialization.Formatters.Binary;
using Configuration = NHibernate.Cfg.Configuration;

namespace LorsaFen.App.Helpers
{
    public sealed class SessionFactory
    {
        private SessionFactory() 
        {
            factory = CreateSessionFactory();
        }

        private static SessionFactory instance = null;
        private static readonly object padlock = new object();

        ISessionFactory factory = null;

        /// <summary>
        /// Every read takes the lock, so two threads can't both build a factory; the first caller
        /// pays the build cost.
        /// </summary>
        public static ISessionFactory Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new SessionFactory();
                    }
                    return instance.factory;
                }
            }
        }

        private static ISessionFactory CreateSessionFactory()
        {
            // Once the serialized file exists, the mappings and event listeners are not rebuilt
            // from code; changing them only takes effect after the file is deleted.
            var cfg = LoadConfigurationFromFile();
            
            if (cfg == null)
            {
                IPersistenceConfigurer db = MsSqlConfiguration.MsSql2005.ConnectionString(c => c.FromConnectionStringWithKey("LorsaFenDb"));
                // PostgreSQL stands in for SQL Server where the connection string names the Npgsql provider.
                if (ConfigurationManager.ConnectionStrings["LorsaFenDb"].ProviderName == "Npgsql")
                    db = PostgreSQLConfiguration.PostgreSQL82.ConnectionString(c => c.FromConnectionStringWithKey("LorsaFenDb"));

                cfg = Fluently.Configure()
                    .Database(db)
                    .Mappings(m => m.FluentMappings.AddFromAssemblyOf<SessionFactory>())
                    .ExposeConfiguration(c => c.EventListeners.PreUpdateEventListeners = new NHibernate.Event.IPreUpdateEventListener[] { new AuditEventListener() })
                    .ExposeConfiguration(c => c.EventListeners.PreInsertEventListeners = new NHibernate.Event.IPreInsertEventListener[] { new AuditEventListener() })
                    .BuildConfiguration();
                SaveConfigurationToFile(cfg);
            }
            
            // The connection string is reapplied after loading, so a cached configuration still
            // uses the current connection string from config.
            var connectionString = ConfigurationManager.ConnectionStrings["LorsaFenDb"].ConnectionString;
            cfg.SetProperty("connection.connection_string", connectionString);
            cfg.SetProperty("show_sql", "true");

            // Building the factory is expensive, which is why it happens once per process through
            // Instance.
            return cfg.BuildSessionFactory();
        }

        private static bool IsConfigurationFileValid
        {
            get
            {
                // Always true, so LoadConfigurationFromFile reads the file whenever it exists.
                return true;
            }
        }

        private static void SaveConfigurationToFile(Configuration configuration)
        {
            string cfgFilePath = EnvironmentHelper.BinFolderPath() + @"\" + serializedConfigurationName;

            // FileMode.Create overwrites any existing file.
            using (Stream cfgFile = File.Open(cfgFilePath, FileMode.Create))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(cfgFile, configuration);
            }
        }

        private static Configuration LoadConfigurationFromFile()
        {
            if (!IsConfigurationFileValid) return null;

            string cfgFilePath = EnvironmentHelper.BinFolderPath() + @"\" + serializedConfigurationName;
            if (!File.Exists(cfgFilePath)) return null;

            using (Stream cfgFile = File.OpenRead(cfgFilePath))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                // Content that is not a Configuration yields null through the as cast.
                return serializer.Deserialize(cfgFile) as Configuration;
            }
        }

        private const string serializedConfigurationName = "configuration.serialized";
    }
}
