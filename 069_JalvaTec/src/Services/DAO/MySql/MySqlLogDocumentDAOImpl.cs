using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the LogDocument DAO: the shared SQL of AbstractLogDocumentDAOImpl, with the
    /// document ids drawn from the TBLOGDOCUMENT_SEQ sequence where the base class reads a Firebird generator.
    /// </summary>
    public class MySqlLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
    {
        public override long GetNewLogDocID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
        }

        /// <summary>
        /// The form with the new id drawn from the sequence before the INSERT, shared with Informix.
        /// </summary>
        public override void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            InsertOrUpdateLogDocumentWithSequenceId(document);
        }
    }
}
