/*
 * Builds one Spring.NET XmlApplicationContext from an ApplicationContextData. It optionally
 * configures log4net from a file, then registers the aop, database and tx namespace parsers and a
 * "string" resource handler. It appends an inline DbProvider definition to the configuration
 * locations and loads every location into the Spring context, from which GetObject later fetches
 * objects by key.
 */
#region Imports

using log4net.Config;
using JalvaTec.eForms.New.Core.Enum;
using Spring.Aop.Config;
using Spring.Context;
using Spring.Context.Support;
using Spring.Core.IO;
using Spring.Data.Config;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Xml;
using Spring.Transaction.Config;
using System.IO;

#endregion

namespace JalvaTec.eForms.New.SpringContext.Application
{
    /// <summary>
    /// 
    /// Contexto de aplicação utilizado para encapsular as informações de configuração do Spring
    ///  para o eforms
    /// 
    /// </summary>
    public class ApplicationContext
    {
        #region Internal Properties

        private IApplicationContext _context;
        /// <summary>
        /// Inline XML defining the DbProvider object; {0} takes the provider name and {1} the
        /// XML escaped connection string.
        /// </summary>
        private static string ProviderMask = @"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"" xmlns:db=""http://www.springframework.net/database""><db:provider id=""DbProvider"" provider=""{0}"" connectionString=""{1}""/></objects>";

        #endregion

        #region Public Properties

        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        public ApplicationContext(ApplicationContextData contextData)
        {
            // A nonempty LogPath must name a readable file; if the file is missing, FileStream
            // throws and the constructor fails before any Spring setup.
            if (!string.IsNullOrEmpty(contextData.LogPath))
            {
                using (FileStream stream = new FileStream(contextData.LogPath, FileMode.Open, FileAccess.Read))
                    XmlConfigurator.Configure(stream);
            }
            
            #region Registro dos Parsers para suporte aos componentes utilizados

            NamespaceParserRegistry.RegisterParser(typeof(AopNamespaceParser));
            NamespaceParserRegistry.RegisterParser(typeof(DatabaseNamespaceParser));
            NamespaceParserRegistry.RegisterParser(typeof(TxNamespaceParser));
            ResourceHandlerRegistry.RegisterResourceHandler("string", typeof(XmlStringResource));
            CreateProviderInfo(contextData);
            #endregion
			
			#region Leitura dos XMLs que contem as configurações das dlls
            // Loads all locations, including the provider XML that CreateProviderInfo has just
            // appended to the list, so that call must run first.
            _context = new XmlApplicationContext(contextData.ConfigurationLocations.ToArray());
            #endregion
		}

        private void CreateProviderInfo(ApplicationContextData contextData)
        {

            // The byte value of DBProviderKind indexes DBProvidersName, so 2 gives "SqlServer-2.0"
            // and a value past 6 throws IndexOutOfRangeException. Escape turns characters such as
            // & or quotes in the connection string into entities, so the attribute stays valid
            // XML.
            var providerObjectTemplate = string.Format(ProviderMask, contextData.DBProvidersName[(byte)contextData.DBProviderKind], System.Security.SecurityElement.Escape(contextData.ConnectionString));
            contextData.ConfigurationLocations.Add(providerObjectTemplate);
        }


        public object GetObject(string key)
        {
            return _context.GetObject(key);
        }

        public object GetObject(string key, object[] arguments)
        {
            return _context.GetObject(key, arguments);
        }

        #endregion
    }
}
