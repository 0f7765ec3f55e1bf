/*
 * Sends every Informix ADO error through NHibernate's generic handler with its message and SQL,
 * with no mapping for specific error codes.
 */
namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.InformixStrategy
{
    using global::NHibernate.Exceptions;
    using System;

    public class InformixExceptionConverter : ISQLExceptionConverter
    {
        public Exception Convert(AdoExceptionContextInfo adoExceptionContextInfo)
        {
            return SQLStateConverter.HandledNonSpecificException(adoExceptionContextInfo.SqlException, adoExceptionContextInfo.Message, adoExceptionContextInfo.Sql);
        }
    }
}
