/*
 * Turns Oracle errors that signal a lost or unreachable database into
 * DatabaseConnectionCoreException and hands every other error to NHibernate's generic handler.
 */
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.OracleStrategy
{
    using global::NHibernate.Exceptions;
    using System;
    using JalvaTec.eForms.New.Core.Util;
    using JalvaTec.eForms.New.Core.Exceptions;
    using log4net;
    using System.Data.OracleClient;

    public class OracleExceptionConverter : ISQLExceptionConverter
    {
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ExceptionConverter);

        public Exception Convert(AdoExceptionContextInfo adoExceptionContextInfo)
        {
            // The cast yields null for errors that are not OracleException, and those go straight
            // to the generic handler.
            OracleException ex = ADOExceptionHelper.ExtractDbException(adoExceptionContextInfo.SqlException) as OracleException;

            _log.Debug("Iniciando conversão de exceção...");

            if (ex != null)
            {
                _log.DebugFormat("OracleException código {0} extraída da exceção genérica.", ex.Code);

                // Only these seven codes count as connection failures. Unlike the SQL Server
                // converter, which returns its exception, this one throws it from inside Convert.
                if (ex.Code.IsIn(1013, 3113, 3114, 1034, 12170, 12203, 12500))
                {
                    _log.Debug("Convertendo exceção para uma exceção de falha de comunicação com o banco de dados.");
                    throw new DatabaseConnectionCoreException("Falha ao conectar com o banco de dados", ex);
                }
            }

            return SQLStateConverter.HandledNonSpecificException(adoExceptionContextInfo.SqlException, adoExceptionContextInfo.Message, adoExceptionContextInfo.Sql);
        }
    }
}
