/*
 * A process-wide singleton that reads the database provider and the encrypted connection string
 * from the machine registry once. It then builds named Spring contexts through
 * ApplicationContextManager and fetches objects from them. Each Create*Context method fills a
 * fresh ApplicationContextData: LoadConfigurationLocations sets the location list, then the
 * connection string and provider kind are set, and ApplicationContext appends the DbProvider
 * definition when it is constructed. GetObject reads from the default context, and
 * GetObjectFromContext reads from a context chosen by name.
 */
#region Import

using Microsoft.Win32;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringContext.Application;
using System;
using System.Collections.Generic;
using log4net;
using JalvaTec.Util.Log;

#endregion

namespace JalvaTec.eForms.New.SpringFactory
{
    public class SpringContextManager
    {
        #region Fields

        private string _connectionString;
        private DBProvidersEnum _provider;

        #endregion

        #region Properties

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the private constructor once, on first access,
        /// even under concurrent calls, so the registry is read once per process.
        /// </summary>
        public static SpringContextManager Instance
        {
            #region Get

            get
            {
                return _lazy.Value;
            }

            #endregion
        }

        #endregion

        #region Internal Fields

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.Spring);

        #endregion

        #region Private Member Variables

        private static readonly Lazy<SpringContextManager> _lazy = new Lazy<SpringContextManager>(() => new SpringContextManager());
        /// <summary>
        /// Inline Spring XML exposing TableName, AssemblyName, IsReceiveContext, ConnectionString
        /// and Provider as string objects; slots {0} to {4} are filled by string.Format after the
        /// string values are XML escaped.
        /// </summary>
        private readonly string TableNameObject = @"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net""><object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>{0}</value></constructor-arg></object><object id=""AssemblyName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>{1}</value></constructor-arg></object><object id=""IsReceiveContext"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>{2}</value></constructor-arg></object><object id=""ConnectionString"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>{3}</value></constructor-arg></object><object id=""Provider"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>{4}</value></constructor-arg></object></objects>";
        #endregion


        #region Constructors

        /// <summary>
        /// Registry failures never escape: any exception is written to the event log and swallowed,
        /// and the fields keep whatever was set before it. If nothing was read, _provider stays at
        /// the enum's zero value and _connectionString stays null.
        /// </summary>
        private SpringContextManager()
        {
            try
            {
                RegistryKey eForms = Registry.LocalMachine.OpenSubKey(DomainHelper.Instance.VirtualPath + @"\Connector", false);


                // Provider is stored as a number; when it is absent it defaults to 2, which
                // ApplicationContext maps to "SqlServer-2.0".
                _provider = (DBProvidersEnum)int.Parse(eForms.GetValue("Provider", 2).ToString());
                _connectionString = eForms.GetValue("ConnectionString", string.Empty).ToString();

                // The registry value is decrypted here; if decryption throws, the field keeps the
                // undecrypted text.
                _connectionString = CryptographyHelper.Decrypt(CryptographyHelper.DefaultKey, _connectionString);

            }
            catch (Exception ex)
            {
                EventViewerHelper.WriteExceptionOnEventViewer(ex, string.Empty);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the context named "eForms" and makes it the default that GetObject uses. Names
        /// are dictionary keys added with Add, so a second call throws on the duplicate name, and
        /// nothing here catches it.
        /// </summary>
        public void CreateDefaultContext()
        {
            ApplicationContextData contextData = new ApplicationContextData();

            _log.Debug("Criando contexto default do spring...");
            // An empty table name, a null type and false give TableName "", AssemblyName "" and
            // IsReceiveContext "False" in the inline objects.
            LoadConfigurationLocations(string.Empty, null, false, _connectionString, _provider, contextData);
           
            // Both must be set before CreateContext, because the ApplicationContext constructor
            // reads them to build the DbProvider definition.
            contextData.ConnectionString = _connectionString;      
            contextData.DBProviderKind = _provider;

            _log.DebugFormat("Provider: {0}", _provider);
            ApplicationContextManager.CreateContext("eForms", contextData, true);
        }

        /// <summary>
        /// Same as the default context, but named "Receive", with IsReceiveContext "True", and not
        /// made the default.
        /// </summary>
        public void CreateReceiveContext()
        {
            ApplicationContextData contextData = new ApplicationContextData();
            
            _log.Debug("Criando contexto Receive do spring...");
            LoadConfigurationLocations(string.Empty, null, true, _connectionString, _provider, contextData);

            contextData.ConnectionString = _connectionString;
            contextData.DBProviderKind = _provider;
            _log.DebugFormat("Provider: {0}", _provider);
            ApplicationContextManager.CreateContext("Receive", contextData, false);
        }
       
        /// <summary>
        /// Builds a context from a caller-supplied connection string, provider and table name, with
        /// the type's full name as the AssemblyName object. Failures while building or registering,
        /// including a name already in use, are logged and swallowed, so the caller gets no
        /// exception.
        /// </summary>
        public void CreateDynamicContext(string connectionString, DBProvidersEnum provider, string contextName, bool defaultContext, string tableName, Type type)
        {
            ApplicationContextData contextData = new ApplicationContextData();
            _log.Debug("Criando contexto dinâmico do spring...");
            LoadConfigurationLocations(tableName, type, false, connectionString, provider, contextData);
            contextData.ConnectionString = connectionString;
            contextData.DBProviderKind = provider;
            _log.DebugFormat("Provider: {0} , Nome: {1} , Default: {2} , TableName: {3} ", contextData.DBProviderKind, contextName, defaultContext, tableName);
            try
            {
                ApplicationContextManager.CreateContext(contextName, contextData, defaultContext);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu um erro ao inicializar o contexto do Spring.");
                ExceptionHelper.LogAllInnerException(ex, _log, false);
            }
        }

        public bool DynamicContextExists(string contextName)
        {
            return ApplicationContextManager.ContextExists(contextName);
        }

        /// <summary>
        /// Reads from the default context; if none was created, DefaultContext is null and the call
        /// fails. Any exception is logged with its inner exceptions and then rethrown.
        /// </summary>
        public object GetObject(string key)
        {
            try
            {
                _log.DebugFormat("Obtendo objeto {0} do contexto default", key);
                return ApplicationContextManager.DefaultContext.GetObject(key);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu uma exceção enquanto o objeto {0} era criado pelo Spring.", key);
                ExceptionHelper.LogAllInnerException(ex, _log, false);
                throw ex;
            }
        }

        public object GetObject(string key, object[] arguments)
        {
            try
            {
                // arguments must not be null, because its Length is read for this log line.
                _log.DebugFormat("Obtendo objeto {0} do contexto default com {1} parâmetros", key, arguments.Length);
                return ApplicationContextManager.DefaultContext.GetObject(key, arguments);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu uma exceção enquanto o objeto {0} era criado pelo Spring.", key);
                ExceptionHelper.LogAllInnerException(ex, _log, false);
                throw ex;
            }
        }

        /// <summary>
        /// Unlike GetObject, nothing here is caught or logged. An unknown contextName makes the
        /// dictionary lookup in GetContext throw KeyNotFoundException.
        /// </summary>
        public object GetObjectFromContext(string contextName, string key)
        {
            _log.DebugFormat("Obtendo objeto {0} do contexto {1}", key, contextName);
            return ApplicationContextManager.GetContext(contextName).GetObject(key);
        }

        public object GetObjectFromContext(string contextName, string key, object[] arguments)
        {
            _log.DebugFormat("Obtendo objeto {0} do contexto {1} com {2} parâmetros", key, contextName, arguments.Length);
            return ApplicationContextManager.GetContext(contextName).GetObject(key, arguments);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Format fills the TableNameObject slots: the three strings are XML escaped, the flag
        /// renders as "True" or "False", and the provider as its integer, such as 2. A null type
        /// gives an empty AssemblyName.
        /// </summary>
        private string CreateTableNameAndAssemblyNameObjects(string tableName, Type type, bool isReceiveContext, string connectionString, DBProvidersEnum provider)
        {
            var assemblyName = type == null ? string.Empty : type.FullName;
            return string.Format(TableNameObject, System.Security.SecurityElement.Escape(tableName), System.Security.SecurityElement.Escape(assemblyName), isReceiveContext, System.Security.SecurityElement.Escape(connectionString), (int)provider);
        }

        private void LoadConfigurationLocations(string tableName, Type type, bool isReceiveContext, string connectionString, DBProvidersEnum provider, ApplicationContextData _contextData)
        {
            _contextData.ConfigurationLocations = new List<string>()
                    {
                        CreateTableNameAndAssemblyNameObjects(tableName, type, isReceiveContext, connectionString, provider),

                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Services.xml",
                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Processor.xml",
                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Managers.xml",
                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Utils.xml",
                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Facades.xml",
                        "assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Threads.xml",

                        "assembly://JalvaTec.eForms.New.Core.Business.NHibernate.DAO/JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Module/Dao.xml",
                        "assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeProcessors.xml",
                        "assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeAdapters.xml",
                        "assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeManagers.xml",
                        "assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeUtils.xml",
                        "assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeThreads.xml"
                    };
        }

        /// <summary>
        /// Only drops the name from the dictionary, and a missing name is ignored. If the removed
        /// context was the default, DefaultContext still returns it.
        /// </summary>
        public void RemoveContext(string contextName)
        {
            ApplicationContextManager.RemoveContext(contextName);
        }

        #endregion
    }
}
