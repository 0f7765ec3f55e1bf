using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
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

        /// <summary>
        /// The instance of the thread running an entry-NFe job that holds the document, 0 when none (the
        /// shared query with LIMIT where it uses TOP).
        /// </summary>
        public override long GetInstanceId(string documentKey)
        {
            string cnpjEmit, model, serie, documentNumber, emissionType;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            DataBaseParameters parameters = new DataBaseParameters()
            {
                dbProvider.CreateParameter("EMISSIONTYPE", emissionType, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("MODEL", model, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("DOCUMENTNUMBER", documentNumber, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITBASE", cnpj?.CnpjBase, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITORDEM", cnpj?.CnpjOrdem, ParameterDirection.Input, DbType.Int32),
                dbProvider.CreateParameter("CNPJEMITDV", cnpj?.CnpjDv, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("JOBKIND", TorrelioJobType.EntryNFe.GetHashCode(), ParameterDirection.Input, DbType.Int16)
            };
            string query = String.Format(@"SELECT INSTANCEID AS INSTANCE FROM TBTHREADJOB WHERE ID = 
                                (SELECT THREADID FROM TBNDDJOB WHERE KIND IN ( {0}JOBKIND ) AND ID IN
                                    (SELECT JOBID FROM TBLOGDOCUMENT WHERE EMISSIONTYPE = {0}EMISSIONTYPE AND MODEL = {0}MODEL AND SERIE = {0}SERIE
                                        AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                        AND CNPJEMITDV = {0}CNPJEMITDV) LIMIT 1)", dbProvider.DBParameterPrefix());

            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (returnSet.Tables[0].Rows.Count == 0)
                return 0;

            DataRow row = returnSet.Tables[0].Rows[0];
            return GetLong(!row.IsNull("INSTANCE") ? row["INSTANCE"] : 0);
        }
    }
}
