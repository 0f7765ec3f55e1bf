/*
 * Maps SQL Server errors that look like connection, timeout or deadlock problems to
 * DatabaseConnectionCoreException and passes all others to NHibernate's generic handler.
 */
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.SQLStrategy
{
    using System;
    using global::NHibernate.Exceptions;
    using System.Data.SqlClient;
    using JalvaTec.eForms.New.Core.Util;
    using log4net;
    using JalvaTec.eForms.New.Core.Exceptions;

    public class SQLExceptionConverter : ISQLExceptionConverter
    {
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ExceptionConverter);

        public Exception Convert(AdoExceptionContextInfo adoExceptionContextInfo)
        {
            SqlException ex = ADOExceptionHelper.ExtractDbException(adoExceptionContextInfo.SqlException) as SqlException;

            _log.Debug("Iniciando conversão de exceção...");

            if (ex != null)
            {
                _log.DebugFormat("SQLException classe {0} extraída da exceção genérica.", ex.Class);

                // An error is converted when its severity class is above 16 or when
                // ExceptionHasMessage matches one of the listed phrases. For example, class 17 is
                // converted whatever its text, while class 16 is converted only on a phrase match.
                if (ex.Class > 16 || ExceptionHelper.ExceptionHasMessage(ex, "timeout", "time out", "timed out", "deadlock victim"))
                {
                    _log.Debug("Convertendo exceção para uma exceção de falha de comunicação com o banco de dados.");
                    // The connection exception is returned as the conversion result, not thrown.
                    return new DatabaseConnectionCoreException("Falha ao conectar com o banco de dados", ex);
                }
            }

            return SQLStateConverter.HandledNonSpecificException(adoExceptionContextInfo.SqlException, adoExceptionContextInfo.Message, adoExceptionContextInfo.Sql);
        }
    }
}
