/*
 * Writes integration records and reads job keys in a database chosen per configuration, through
 * IDatabaseIntegrationDAO. Every public method follows one pattern: GetProvider picks a provider
 * for the configuration, a connection from it lives in a using block for the call, the DAO is
 * fetched for that connection and given the same provider, and one DAO method does the work.
 * Exceptions thrown inside the try are logged to the integration log and the event viewer and
 * turned into a neutral result (0, false or an empty string). Failures in provider, connection or
 * DAO lookup reach the caller. Nothing is kept between calls.
 */
using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util;
using log4net;

namespace JalvaTec.Services.Business.DatabaseIntegration
{
    /// <summary>
    /// Has no fields; each call builds its own provider and connection.
    /// </summary>
    public class DatabaseIntegrationServiceImpl : IDatabaseIntegrationService, IBusinessService
    {
        /// <summary>
        /// Basic insert. It returns the DAO's integer result, or 0 when the DAO throws, so a caller
        /// sees 0 both on failure and when the DAO itself returns 0.
        /// </summary>
        public int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            // 0 is the failure value, because the catch block leaves it unchanged.
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            // The connection is disposed when the block ends, including after a caught exception.
            // The return inside the block runs before disposal.
            using (IDbConnection conn = provider.CreateConnection())
            {
                // Looked up outside the try, so a failed lookup, or an object that is not an
                // IDatabaseIntegrationDAO, throws to the caller instead of being logged.
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    // The DAO receives the provider that created conn. Every method in this class
                    // sets this just before the DAO call.
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegration(databaseIntegration, configDatabaseIntegration, type);
                }
                catch (Exception exc)
                {
                    // The error goes to two places: the integration log through log4net, with text
                    // built by HelperXml.FormatExceptionMsg, and the event viewer under the source
                    // text passed as the second argument.
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Same flow as the three-argument overload, with documentKey passed to the DAO as given.
        /// </summary>
        public int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegration(databaseIntegration, configDatabaseIntegration, type, documentKey);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Adds controlId to the documentKey overload. Both strings go to the DAO unchanged, with
        /// no null or empty check here.
        /// </summary>
        public int AddDatabaseIntegration(
            DatabaseIntegrationDataVO databaseIntegration
            , DatabaseIntegrationVO configDatabaseIntegration
            , DBIntegrationType type
            , string documentKey
            , string controlId)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegration(databaseIntegration, configDatabaseIntegration, type, documentKey, controlId);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }
        
        /// <summary>
        /// The DAO's return value, if it has one, is not used here. Success is reported as a fixed
        /// 1 and any exception inside the try as 0.
        /// </summary>
        public int AddDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    databaseIntegrationDAO.AddDatabaseIntegrationSignature(databaseIntegration, configDatabaseIntegration, type);
                    // Reached only when the DAO call did not throw.
                    result = 1;
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Update counterpart of AddDatabaseIntegrationSignature, with the same 1-or-0 result. Its
        /// log text is the same insertion message the add methods use.
        /// </summary>
        public int UpdateDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    databaseIntegrationDAO.UpdateDatabaseIntegrationSignature(databaseIntegration, configDatabaseIntegration, type);
                    result = 1;
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Reports whether the configured integration table can be used: the DAO's answer when it
        /// completes, false when it throws.
        /// </summary>
        public bool CheckConnection(DatabaseIntegrationVO configDatabaseIntegration)
        {
            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                // Starts as true but is always overwritten inside the try/catch, either by the DAO
                // result or by false in the catch block.
                bool isValidTable = true;
                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    // The DAO receives the whole configuration, not just the table name.
                    isValidTable = databaseIntegrationDAO.CheckConnection(configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    // Unlike the insert methods, this message includes the configuration's
                    // TableName, so a failed check can be traced to a specific table.
                    logIntegration.ErrorFormat("Erro verificando disponibilidade da tabela de integração {0}. Detalhes {1}", configDatabaseIntegration.TableName, HelperXml.FormatExceptionMsg(exc));
                    isValidTable = false;
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return isValidTable;
            }
        }

        /// <summary>
        /// Diplomata-specific insert. It returns the DAO result, or 0 on an exception, and its
        /// integration-log message names Diplomata.
        /// </summary>
        public int AddDatabaseIntegrationDiplomata(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationDiplomata(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração Diplomata. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// EAC variant of the same pattern. It returns 0 on failure and names EAC in the log text.
        /// </summary>
        public int AddDatabaseIntegrationEAC(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationEAC(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração EAC. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Velretia variant. Its log and event-viewer texts are the generic ones, so those entries
        /// alone do not show which variant failed.
        /// </summary>
        public int AddDatabaseIntegrationVelretia(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationVelretia(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// ADM variant. Its event-viewer entries use the source text "JalvaTec
        /// ADMDataBaseIntegration" instead of the shared one.
        /// </summary>
        public int AddDatabaseIntegrationADM(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationADM(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec ADMDataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Central variant. Its event-viewer entries use the source text "JalvaTec
        /// DataBaseIntegrationCentral".
        /// </summary>
        public int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationCentral(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegrationCentral");
                }

                return result;
            }
        }

        /// <summary>
        /// Nissei variant, with the usual 0-on-failure result and its own integration-log text.
        /// </summary>
        public int AddDatabaseIntegrationNissei(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationNissei(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração Niseei. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Builds the provider for a configuration. DatabaseContext creates a new provider for the
        /// configured DataBaseProvider value, which then receives the configuration's connection
        /// string. If none comes back, the shared DatabaseContext provider is used as is, and
        /// ConnectionString from the configuration is not applied.
        /// </summary>
        private IProvider GetProvider(DatabaseIntegrationVO configDatabaseIntegration)
        {
            IProvider _provider = null;
            // A direct cast, so an object of another type throws InvalidCastException here. No
            // public method calls GetProvider inside its try, so that exception reaches the
            // caller.
            DataBaseProvider newProvider = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(configDatabaseIntegration.DataBaseProvider);
            if (newProvider == null)
            {
                // Fallback path: this method does not change the shared provider's settings.
                _provider = DatabaseContext.Instance.Provider;
            }
            else
            {
                // Set here, before any public method calls CreateConnection on the returned
                // provider.
                newProvider.StringConnection = configDatabaseIntegration.ConnectionString;
                _provider = (IProvider)newProvider;
            }
            return _provider;
        }

        /// <summary>
        /// Nfe Brasil variant. It returns 0 on an exception and names Nfe Brasil in the integration
        /// log.
        /// </summary>
        public int AddDatabaseIntegrationNfeBrasil(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    result = databaseIntegrationDAO.AddDatabaseIntegrationNfeBrasil(databaseIntegration, configDatabaseIntegration);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração Nfe Brasil. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// WS insert that passes type and jobKey through to the DAO unchanged. It keeps the same
        /// 0-on-failure result as the other inserts.
        /// </summary>
        public int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string jobKey)
        {
            int result = 0;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    // Of the add methods, only this one receives a jobKey argument.
                    result = databaseIntegrationDAO.AddDatabaseIntegrationWS(databaseIntegration, configDatabaseIntegration, type, jobKey);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }

        /// <summary>
        /// Reads a job key for the given int documentKey. It returns the DAO's string when the call
        /// completes and string.Empty when it throws. Although it only reads, its failure log uses
        /// the insertion message.
        /// </summary>
        public string GetJobKey(int documentKey, DatabaseIntegrationVO configDatabaseIntegration)
        {
            // A caller gets an empty key both after a caught exception and whenever the DAO itself
            // returns an empty string.
            var result = string.Empty;

            IProvider provider = this.GetProvider(configDatabaseIntegration);

            using (IDbConnection conn = provider.CreateConnection())
            {
                IDatabaseIntegrationDAO databaseIntegrationDAO = (IDatabaseIntegrationDAO)provider.GetDAO(DAOConst.DatabaseIntegrationDAO, conn);

                try
                {
                    databaseIntegrationDAO.DBProvider = provider;
                    // The DAO method takes only the key; configDatabaseIntegration is used here
                    // solely to choose the provider and its connection.
                    result = databaseIntegrationDAO.GetJobKey(documentKey);
                }
                catch (Exception exc)
                {
                    ILog logIntegration = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    logIntegration.ErrorFormat("Erro inserindo integração. Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                    uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec DataBaseIntegration");
                }

                return result;
            }
        }
    }
}
